<%@ Page Language="C#" AutoEventWireup="true" Inherits="Qualatec.CMS.Web.Admin.Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理员登录</title>
    <script type="text/javascript">
        // The page's AlertDialog calls this with its messages.
        function ShowError(msg) {
            alert(msg);
            var label = document.getElementById("ErrorInfo");
            if (label) label.textContent = msg;
        }
    </script>
</head>
<body>
    <form id="loginform1" runat="server">
        <h1>管理员登录</h1>
        <p><q:Label ID="ErrorInfo" runat="server" /></p>
        <p>用户名：<q:TextBox ID="txtUserName" runat="server" MaxLength="50" /></p>
        <p>密　码：<q:TextBox ID="txtPassWord" runat="server" TextMode="Password" MaxLength="50" /></p>
        <p>验证码：<q:TextBox ID="Secode" runat="server" MaxLength="4" Width="60" autocomplete="off" />
            <img src="GetCheckCode.aspx" alt="验证码" title="看不清？点击换一张" style="cursor:pointer"
                onclick="this.src='GetCheckCode.aspx?'+Math.random()" /></p>
        <p><q:Button ID="btnSubmit" runat="server" Text="登录" OnClick="btnSubmit_Click" /></p>
    </form>
</body>
</html>
