<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.LeftTree" %>
<%@ Register TagPrefix="q" Namespace="Qualatec.Base.Control" Assembly="Qualatec.Base.Control" %>
<html>
<head runat="server"><title>导航</title><style>ul{padding-left:14px;margin:0}</style><script src="js/admin.js"></script></head>
<body>
<table id="setting_panel" runat="server" visible="false"><tr><td>
<a href="Param/admin_setting.aspx?cid=1" target="mainwin">系统设置</a><br />
<a href="Param/admin_setting.aspx?cid=2" target="mainwin">模板变量</a><br />
<a href="Param/PSN_list.aspx" target="mainwin">发布点</a><br />
<a href="Param/CacheSetting.aspx" target="mainwin">缓存设置</a><br />
<a href="user/UserBase_list.aspx" target="mainwin">管理员</a><br />
<a href="user/UserSelf_save.aspx" target="mainwin">个人信息</a><br />
<a href="plugin/Plugin_list.aspx" target="mainwin">插件管理</a>
</td></tr></table>
<div id="tree_panel" runat="server" visible="false"><script>
<%= m_strJs %>
<q:Literal ID="site_js" runat="server" Visible="false" Text='tree.add(new WebFXLoadTreeItem("结点回收站", "LeftTree.aspx?xml=site_recycle_bin_xml", "javascript:void(0)", "", "0"));' />
<q:Literal ID="publist_js" runat="server" Visible="false" Text='tree.add(new WebFXTreeItem("全站发布", "publish/admin_publish_list.aspx", "mainwin", "0"));' />
if (typeof tree != 'undefined') document.write(tree);
</script></div>
<table id="tbRecomment" runat="server" visible="false"><tr><td>
<a href="recomment/Recomment_list.aspx" target="mainwin">全部评论</a> | <a href="recomment/Recomment_setting.aspx" target="mainwin">评论设置</a>
<script><%= m_strJs %> if (typeof tree != 'undefined') document.write(tree);</script>
</td></tr></table>
<table id="tbAdvertisement" runat="server" visible="false"><tr><td>
<a href="advertisement/advertisement_list.aspx" target="mainwin">广告列表</a><br />
<a href="advertisement/advertisement_save.aspx" target="mainwin">添加广告</a><br />
<a href="advertisement/advertisement_update.aspx" target="mainwin">更新广告文件</a><br />
<a href="advertisement/advertisement_setting.aspx" target="mainwin">广告设置</a>
</td></tr></table>
<table id="tbContentClick" runat="server" visible="false"><tr><td>
<a href="contentclick/ContentClick_list.aspx" target="mainwin">全部点击</a>
<script><%= m_strJs %> if (typeof tree != 'undefined') document.write(tree);</script>
</td></tr></table>
</body>
</html>
