<%@ Page Language="C#" %>
<%@ Register TagPrefix="v" Namespace="ValvaTor" Assembly="ValvaTor" %>
<script runat="server">
  void Page_Load(object sender, EventArgs e)
  {
    if (!IsPostBack)
    {
      Grid.DataSource = Plain.DataSource = new string[] { "Apple", "Pear", "Plum" };
      DataBind();
    }
  }

  void Show(object sender, EventArgs e)
  {
    string text = "Selected:";
    foreach (DataGridItem item in Grid.SelectedItems)
      text += " " + item.Cells[1].Text;
    Result.Text = text + "; plain: " + (Plain.SelectedItems ?? (object)"null");
  }
</script>
<html><body><form runat="server">
  <v:MultiGrid id="Grid" AllowMultiSelect="true" AllowMultiSelectFooter="true" runat="server" />
  <v:MultiGrid id="Plain" runat="server" />
  <asp:Button id="ShowButton" Text="Show" OnClick="Show" runat="server" />
  <asp:Label id="Result" runat="server" />
</form></body></html>
