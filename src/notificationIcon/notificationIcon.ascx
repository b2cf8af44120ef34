<%@ Assembly Name="$SharePoint.Project.AssemblyFullName$" %>
<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="notificationIcon.cs" Inherits="RalteNix.notificationIcon.notificationIcon" %>
<style>
.badge1 {
   position:relative;
}
.badge1[data-badge]:after {
   content:attr(data-badge);
   position:absolute;
   top:-10px;
   right:-10px;
   font-size:.7em;
   background:red;
   color:white;
   width:18px;height:18px;
   text-align:center;
   line-height:18px;
   border-radius:50%;
   box-shadow:0 0 1px #333;
}
.badge2 {
   position:relative;
}
.badge2[data-badge]:after {
   content:attr(data-badge);
   position:absolute;
   top:-10px;
   right:-30px;
   font-size:.7em;
   background:red;
   color:white;
   width:18px;height:18px;
   text-align:center;
   line-height:18px;
   border-radius:50%;
   box-shadow:0 0 1px #333;
}
.numstyle ,numstyle2
{
    float:right;
}
.notifvar {
    position: absolute;
    /* top: -41px; */
    top: 1px;
    background: red;
    color: white;
    width: 18px;
    height: 18px;
    text-align: center;
    line-height: 18px;
    border-radius: 50%;
    box-shadow: 0 0 1px #333;
    /* left: 10px; */
    margin-right: -15px;
    border: 1px solid #fff;
}
.icon-button {
  position: relative;
  display: flex;
  align-items: center;
  justify-content: center;
  width: 26px !important;
  height: 26px;
  background:transparent;
  color: #333333;
  border: none;
  outline: none;
  border-radius: 50%;
  padding: 0px;
  margin: 0px;
}

.icon-button:hover {
  cursor: pointer;
}

.icon-button:active {

}

.icon-button__badge {
  position: absolute;
  top: -10px;
  right: -3px;
  width: 18px;
  height: 18px;
  background: red;
  color: #ffffff;
  display: flex;
  justify-content: center;
  align-items: center;
  border-radius: 50%;
  border:1px solid #fff
}
 .notifp,.Menutop
 {
	
	padding-left: 10px;
}
</style>
<table >
    <tr><td class="notifp notifp1"><asp:Literal ID="Literal3" runat="server"></asp:Literal>
</a></td>
        <td class="notifp notifp2"><asp:Literal ID="Literal4" runat="server"></asp:Literal>
</a></td>
        <td class="notifp notifp3"><a href="/"><img src="/images/home.png" class="homeIcon homehone" data-themekey="#" style="height: 26px;margin-right: 0px !important;position: relative;top: 1px;margin-right: 3px;">
</a></td>
    </tr>
</table>



<div class="notiferror" style="display:none">
    <asp:Literal ID="Literal1" runat="server"></asp:Literal>
</div>
