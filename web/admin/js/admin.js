// Small helpers that the admin pages' code calls: dialogs (show_dialog, parent.reset,
// parent.close_dialog), ShowError, top.mainwin_Open, and the WebFX tree names LeftTree emits.
function get(url, f) { var x = new XMLHttpRequest(); x.open('GET', url, true); x.onload = function () { f(x.responseText, x.responseXML); }; x.send(); }
function show_dialog(url, w, h, title) {
  var d = document.getElementById('dialog');
  if (!d) { d = document.createElement('div'); d.id = 'dialog'; d.style.cssText = 'position:absolute;top:30px;left:30px;background:#fff;border:1px solid #888;padding:4px'; document.body.appendChild(d); }
  d.innerHTML = '<a href="javascript:close_dialog()" style="float:right">[x]</a>' + (title || '') + '<br><iframe name="dialogwin" src="' + url + '" style="border:0;width:' + (w || 500) + 'px;height:' + (h || 300) + 'px"></iframe>';
  d.style.display = 'block';
}
function close_dialog() { var d = document.getElementById('dialog'); if (d) { d.style.display = 'none'; d.innerHTML = ''; } }
function reset() { location.href = location.href.split('#')[0]; }
function ShowError(msg) { alert(msg); }
function mainwin_Open(url) { frames['mainwin'].location.href = url; }
function esc(s) { return String(s).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/"/g, '&quot;'); }
// WebFX tree: WebFXTree(text, action); WebFXTreeItem(text, action, target, id);
// WebFXLoadTreeItem(text, src, action, target, id): src answers <tree><tree text action target src/></tree>.
function WebFXTree(text, action) { this.text = text; this.action = action; this.items = []; }
WebFXTree.prototype.add = function (i) { this.items.push(i); return i; };
WebFXTree.prototype.toString = function () {
  var h = '<div>' + (this.action ? '<a href="' + this.action + '">' + esc(this.text) + '</a>' : esc(this.text)) + '<ul>';
  for (var i = 0; i < this.items.length; i++) h += this.items[i].html();
  return h + '</ul></div>';
};
function WebFXTreeItem(text, action, target, id) { this.text = text; this.action = action; this.target = target; this.id = id; }
WebFXTreeItem.prototype.html = function () {
  return '<li>' + (this.src ? '<a href="#" onclick="return xtLoad(this,\'' + this.src + '\')">+</a> ' : '') +
    '<a href="' + this.action + '"' + (this.target ? ' target="' + this.target + '"' : '') + '>' + esc(this.text) + '</a></li>';
};
function WebFXLoadTreeItem(text, src, action, target, id) { WebFXTreeItem.call(this, text, action, target, id); this.src = src; }
WebFXLoadTreeItem.prototype.html = WebFXTreeItem.prototype.html;
function xtLoad(a, src) {
  var li = a.parentNode, u = li.getElementsByTagName('ul')[0];
  if (u) { u.style.display = u.style.display == 'none' ? '' : 'none'; return false; }
  get(src, function (t, xml) {
    var h = '', n = xml && xml.documentElement ? xml.documentElement.childNodes : [];
    for (var i = 0; i < n.length; i++) if (n[i].nodeType == 1) {
      var g = function (k) { return n[i].getAttribute(k) || ''; }, it = new WebFXTreeItem(g('text'), g('action'), g('target'), g('cId'));
      it.src = g('src'); h += it.html();
    }
    var ul = document.createElement('ul'); ul.innerHTML = h; li.appendChild(ul);
  });
  return false;
}
