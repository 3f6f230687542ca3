/*
 * Extends DataGrid with an optional leading checkbox column: when AllowMultiSelect is set,
 * AddSelectColumn inserts a template column whose item cells each hold one CheckBox and whose
 * footer holds a LinkButton. SelectedItems and ClearSelection both find each row's checkbox at
 * Cells[0].Controls[0], so both depend on that column being first.
 */
namespace ValvaTor
{
  using System;
  using System.Collections;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Drawing; 

  public class MultiGrid : DataGrid
  {
    public bool     AllowMultiSelect ;
    public bool     AllowMultiSelectFooter ;

    public MultiGrid()
    {
      Init += new EventHandler(OnInit);
    }

    public ArrayList SelectedItems
    {
      get
      {
        // Returns null rather than an empty list when multi-select is off, because then no
        // checkbox column exists to read.
        if (!AllowMultiSelect) 
          return null ;
        
        ArrayList list = new ArrayList();
        foreach (DataGridItem item in Items)
        {
          // Relies on AddSelectColumn having placed the select column at index 0.
          CheckBox cb = (CheckBox)item.Cells[0].Controls[0];
          if (cb.Checked)
            list.Add(item);
        }               
      
        return list;
      }
    }

    public void ClearSelection()
    {
      foreach (DataGridItem item in Items)
      {
        CheckBox cb = (CheckBox)item.Cells[0].Controls[0];
        cb.Checked = false ;
      }      
    }

    #region Event Handlers
    private void OnInit(object sender, EventArgs e)
    {
      if (AllowMultiSelect)
        AddSelectColumn();                                                    
    }

    private void OnDeselect(object sender, EventArgs e)
    {
      ClearSelection();
    }

    private void OnItemCreated(object sender, DataGridItemEventArgs e)
    {
      if (e.Item.ItemType == ListItemType.Footer)
        ((LinkButton)e.Item.FindControl("lnkDeselect")).Click += new EventHandler(OnDeselect);
    }
    #endregion
    
    private void AddSelectColumn()
    {
      TemplateColumn col = new TemplateColumn();
      col.ItemStyle.BackColor = Color.SkyBlue ;
      col.ItemTemplate = new SelectColumnTemplate();
      col.FooterTemplate = new SelectFooterTemplate();
      ShowFooter |= AllowMultiSelectFooter ;
      ItemCreated += new DataGridItemEventHandler(OnItemCreated);
      // Inserting at 0 rather than appending puts the checkbox in the cell that the readers index.
      Columns.AddAt(0, col);
    }      
  }    

  public class SelectColumnTemplate : ITemplate
  {
    public void InstantiateIn(Control container)
    {
      CheckBox cb = new CheckBox();
      container.Controls.Add(cb);
    }
  }

  public class SelectFooterTemplate : ITemplate
  {
    public void InstantiateIn(Control container)
    {
      LinkButton btn = new LinkButton();
      btn.Text = "Deselect all";
      btn.ID = "lnkDeselect";
      container.Controls.Add(btn);
    }
  }
}
