// Client side of the content pages: the link and button actions, the form helpers that
// FormAssist (005) emits calls to, and a $ with just the calls those emitted scripts make.
function el(id) { return document.getElementById(id); }
function q(n) { var m = location.search.match(new RegExp('[?&]' + n + '=([^&]*)', 'i')); return m ? decodeURIComponent(m[1]) : ''; }
function $(s) {
  var e = s && s.nodeType ? s : el(String(s).trim().replace(/^#/, ''));
  return {
    ready: function (f) { if (document.readyState == 'loading') document.addEventListener('DOMContentLoaded', f); else f(); },
    val: function (v) { if (v === undefined) return e ? e.value : ''; if (e) e.value = v; return this; },
    change: function () { if (e && e.onchange) e.onchange(); return this; },
    ckeditor: function () { return this; }
  };
}
function ids() { var a = [], c = document.getElementsByName('ids'); for (var i = 0; i < c.length; i++) if (c[i].checked) a.push(c[i].value); return a.join(','); }
function ajax(qs, done) {
  var x = new XMLHttpRequest();
  x.open('GET', 'content_saveAdvance.aspx?' + qs + '&r=' + Math.random());
  x.onload = function () { var r = {}; try { r = JSON.parse(x.responseText); } catch (e) { r.msg = x.responseText; } if (done) done(r); else { alert(r.msg); location.reload(); } };
  x.send();
}
function back(r) { alert(r.msg); if (document.referrer) location.replace(document.referrer); else history.back(); }
function doing(ac, id, nid) {
  var t; nid = nid || q('nodeid'); id = id || ids();
  if (!id && ac != 'empty') return alert('请先选择内容');
  switch (ac) {
    case 'view': location.href = 'content_view.aspx?nodeid=' + nid + '&id=' + id; break;
    case 'edit': location.href = 'content_save.aspx?nodeid=' + nid + '&id=' + id; break;
    case 'links': location.href = 'content_viewLinkState.aspx?nodeid=' + nid + '&contentid=' + id; break;
    case 'topIt': case 'pinkIt': case 'sortIt': location.href = 'content_saveAdvance.aspx?ac=' + ac + '&nodeid=' + nid + '&id=' + id; break;
    case 'publish': location.href = 'admin_publish.aspx?ac=pubcontent&nodeid=' + nid + '&contentid=' + id; break;
    case 'concelpub': location.href = 'admin_publish.aspx?ac=concelpubcontent&nodeid=' + nid + '&contentid=' + id; break;
    case 'del': if (confirm('删除到回收站?')) ajax('ac=ajax_delete_doc&id=' + id); break;
    case 'restore': ajax('ac=ajax_delete_restore&id=' + id); break;
    case 'destroy': location.href = 'ConfirmDestroyContent.aspx?nodeid=' + nid + '&id=' + id; break;
    case 'empty': location.href = 'ConfirmDestroyContent.aspx?nodeid=' + nid; break;
    // A copy into a node that publishes automatically answers with the copies' ids, to publish them.
    case 'cut': case 'copy': if (t = prompt('目标结点ID')) ajax('ac=ajax_' + ac + '_doc&nodeid=' + t + '&id=' + id, function (r) { alert(r.msg); if (r.ids) doing('publish', r.ids, t); else location.reload(); }); break;
    case 'link': case 'indexlink': if (t = prompt('目标结点ID')) ajax('ac=ajax_create' + ac + '&nodeid=' + t + '&oldnodeid=' + nid + '&id=' + id); break;
    case 'plan': ajax('ac=ajax_plan_doc&id=' + id + '&plandate=' + el('txtDate').value + ' ' + el('ddlHour').value + ':' + el('ddlMinute').value + ':' + el('ddlSecond').value); break;
    case 'addContentLink': top.opener.addLink(id, el('Title_' + id).title); break;
  }
}
function rightMenu(id) { doing('edit', id); }
// content_save: checks of the limit types (RegStr/RegTip attributes), pickers, link lists, cascades.
function check(f) {
  for (var i = 0; i < f.elements.length; i++) {
    var e = f.elements[i], r = e.getAttribute('RegStr');
    if (r && !new RegExp(r).test(e.value)) { alert(e.getAttribute('RegTip')); e.focus(); return false; }
  }
  return true;
}
var pickField, linkField;
function commonInputPicker(ev, type, form, id) { pickField = id; window.open('admin_upload.aspx?type=' + (type == 'img' ? 'img_picker' : 'attach') + '&nodeid=' + q('nodeid'), 'picker', 'width=420,height=160'); }
function pickedFile(f) { el(pickField).value = f; }
function InputPicker(ev, type, form, id) { var v = prompt(type, el(id).value); if (v != null) el(id).value = v; }
function saveLinks(n) { var s = el(n + '_Links'), a = []; for (var i = 0; i < s.options.length; i++) a.push(s.options[i].value); el(n).value = a.join(','); }
function bindLinksData(n) {
  var v = el(n).value;
  if (v) ajax('ac=ajax_get_linksdata&id=' + v, function (r) { var a = v.split(','); for (var i = 0; i < a.length; i++) if (r.items && r.items[a[i]]) el(n + '_Links').options.add(new Option(r.items[a[i]].title, a[i])); });
}
function del_links(n) { var s = el(n + '_Links'); if (s.selectedIndex >= 0) s.remove(s.selectedIndex); saveLinks(n); }
function moveUp_links(n) { var s = el(n + '_Links'), i = s.selectedIndex; if (i > 0) s.insertBefore(s.options[i], s.options[i - 1]); saveLinks(n); }
function moveDown_links(n) { var s = el(n + '_Links'), i = s.selectedIndex; if (i >= 0 && i < s.options.length - 1) s.insertBefore(s.options[i + 1], s.options[i]); saveLinks(n); }
function editContentLink(n) { linkField = n; window.open('admin_editContentLink.aspx?nodeid=' + q('nodeid'), 'links', 'width=700,height=500'); }
function addLink(id, title) { el(linkField + '_Links').options.add(new Option(title, id)); saveLinks(linkField); }
function getNextValue(id) {
  var s = el(id), step = +s.getAttribute('step'), nid = id.replace(/_\d+$/, '_' + (step - 1)), nx = el(nid);
  if (step < 2) return;
  ajax('ac=ajax_get_formvalue&id=' + s.value + '&tid=' + s.getAttribute('valuetypeid'), function (r) {
    if (!nx) {
      nx = document.createElement('select'); nx.id = nid; nx.name = s.name;
      nx.setAttribute('step', step - 1); nx.setAttribute('valuetypeid', s.getAttribute('valuetypeid'));
      nx.onchange = function () { getNextValue(nid); }; s.parentNode.insertBefore(nx, s.nextSibling);
    }
    nx.options.length = 0; for (var k in r.items) nx.options.add(new Option(r.items[k].text, r.items[k].value));
  });
}
