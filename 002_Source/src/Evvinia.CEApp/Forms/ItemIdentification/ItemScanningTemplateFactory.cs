/*
 * Builds and caches the row layouts an AdvancedList uses to show scanned items. TemplateIndex
 * looks a layout up by the name of an ItemTemplate value. Only when the list has no layout by that
 * name does it have CreateRowTemplate build one, add it, scale it by the display scale factors and
 * return its index. Each layout property returns a new RowTemplate, and each variant calls a base
 * property and then changes its height, selection gradient or cells, so no two layouts share an
 * instance. The S layouts start from one 21-pixel line and the N layouts from two lines in 36
 * pixels, with extra rows appended below.
 */
using System;
using System.Drawing;
using Renvaren.Controls.AdvancedList;
using static Evvinia.CEApp.Program;
using System.Windows.Forms;

namespace Evvinia.CEApp.Forms.ItemIdentification
{
  public class ItemScanningTemplateFactory
  {
    private readonly AdvancedList itemList;

    /// <summary>
    /// Creates an instance of an ItemScanningTemplateFactory
    /// </summary>
    public ItemScanningTemplateFactory(AdvancedList itemList)
    {
      this.itemList = itemList;
    }

    /// <summary>
    /// Returns the index of the named layout in taskList, adding it first if it is missing. The
    /// lookup key is templateName.ToString(), the same string CreateRowTemplate stores as Name, so
    /// a later call for the same value finds the stored template and neither builds nor scales it
    /// again. The list searched is the one passed in, not the one given to the constructor.
    /// </summary>
    public int TemplateIndex(AdvancedList taskList, ItemTemplate templateName)
    {
      RowTemplate template = taskList.Templates[templateName.ToString()];
      if (template == null)
      {
        // Add returns the new position, which is used to fetch the stored template, so the scaling
        // below is applied to the instance the list holds.
        template = taskList.Templates[taskList.Templates.Add(CreateRowTemplate(templateName))];
        // Scaling happens once, right after creation, by the width and height factors; a template
        // already in the list is returned unchanged.
        template.Scale(Evvinia.Utils.Scale.Factor.Width, Evvinia.Utils.Scale.Factor.Height);
      }

      return taskList.Templates.IndexOf(template);
    }

    /// <summary>
    /// Maps each ItemTemplate value to the property that builds its layout. Any value without a
    /// case throws, so a new enum member needs a case here before TemplateIndex can use it.
    /// </summary>
    private RowTemplate CreateRowTemplate(ItemTemplate templateName)
    {
      RowTemplate template;
      switch (templateName)
      {
        case ItemTemplate.S_Normal: template = S_NormalTemplate; break;
        case ItemTemplate.S_Normal_Selected: template = SNormalSelectedTemplate; break;
        case ItemTemplate.S_Normal_Con: template = SNormalConTemplate; break;
        case ItemTemplate.S_Normal_Con_Selected: template = SNormalConSelectedTemplate; break;
        case ItemTemplate.S_Normal_Add_Selected: template = SNormalAddSelectedTemplate; break;
        case ItemTemplate.S_Normal_Con_Add_Selected: template = SNormalAddConSelectedTemplate; break;

        case ItemTemplate.N_Normal: template = N_NormalTemplate; break;
        case ItemTemplate.N_Normal_Selected: template = NNormalSelectedTemplate; break;
        case ItemTemplate.N_Normal_Add_Selected: template = NNormalAddSelectedTemplate; break;
        case ItemTemplate.N_Normal_Masked_Selected: template = NNormalMaskedSelectedTemplate; break;
        case ItemTemplate.N_Normal_Add_Masked_Selected: template = NNormalAddMaskedSelectedTemplate; break;
        
        default: throw new Exception("Unknown item template type: " + templateName);
      }

      // The name must equal templateName.ToString(), because TemplateIndex finds stored templates
      // by that string.
      template.Name = templateName.ToString();

      return template;
    }

    /// <summary>
    /// Single-line layout, 21 pixels high. The identifier (bold Tahoma 9) spans x 0 to 104, the
    /// item type x 106 to 165 and the status starts at x 167, all 16 pixels high. A 5-pixel padding
    /// cell at y 16 follows, so 16 + 5 fills the 21-pixel row. Every read builds a new template,
    /// which the variants below rely on when they change it.
    /// </summary>
    private RowTemplate S_NormalTemplate
    {
      get
      {
        // BackColor is set only here; the N layouts leave it at the RowTemplate default.
        RowTemplate template = new RowTemplate() { Height = 21, BackColor = ThemeColours.IHItemQtyEntryBG };
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.MiddleLeft,
          ForeColor = ThemeColours.IHIdentifierText,
          Bounds = new Rectangle(0, 0, 105, 16),
          Name = "DisplayedItemID",
          TextFont = new Font("Tahoma", 9.0f, FontStyle.Bold),
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "DisplayedItemID" },
        });
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.MiddleLeft,
          ForeColor = ThemeColours.IHItemTypeText,
          Bounds = new Rectangle(106, 0, 60, 16),
          Name = "DisplayedItemType",
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "DisplayedItemType" },
        });
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.MiddleRight,
          ForeColor = ThemeColours.IHItemStatusCode1Text,
          Bounds = new Rectangle(167, 0, -1, 16),
          Name = "DisplayedStatus1",
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "DisplayedStatus1" },
        });
        // The padding cell reads no column; it only fills the space under the first line.
        template.CellTemplates.Add(new TextCell() { Bounds = new Rectangle(0, 16, -1, 5), Name = "Padding", CellSource = { SourceType = CellSourceType.Static, ColumnName = "" } });
        return template;
      }
    }
    /// <summary>
    /// Same cells as S_Normal, with the selection gradient added.
    /// </summary>
    private RowTemplate SNormalSelectedTemplate
    {
      get { RowTemplate template = S_NormalTemplate; template.GradientBackColor = ThemeColours.StandardSelectionListHighlightColor; return template; }
    }

    /// <summary>
    /// Raises the row to 36 pixels and adds a full-width consignor line at y 20, under the first
    /// line.
    /// </summary>
    private RowTemplate SNormalConTemplate
    {
      get
      {
        RowTemplate template = S_NormalTemplate;
        template.Height = 36;
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.MiddleCenter,
          ForeColor = ThemeColours.IHConsignorText,
          Bounds = new Rectangle(0, 20, -1, 17),
          Name = "Consignor",
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "Consignor" }
        });
        return template;
      }
    }

    /// <summary>
    /// The consignor layout with the selection gradient added.
    /// </summary>
    private RowTemplate SNormalConSelectedTemplate
    {
      get { RowTemplate template = SNormalConTemplate; template.GradientBackColor = ThemeColours.StandardSelectionListHighlightColor; return template; }
    }

    /// <summary>
    /// Builds on the selected single-line layout, so it already carries the gradient.
    /// AdditionalData goes in a second line at y 20 with AutoHeight set, in a 36-pixel row.
    /// </summary>
    private RowTemplate SNormalAddSelectedTemplate
    {
      get
      {
        RowTemplate template = SNormalSelectedTemplate;
        template.Height = 36;
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.MiddleCenter,
          ForeColor = ThemeColours.IHAdditionalInfoText,
          Bounds = new Rectangle(0, 20, -1, 17),
          AutoHeight = true,
          Name = "AdditionalData",
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "AdditionalData" }
        });
        return template;
      }
    }

    /// <summary>
    /// Stacks two lines under the first: the consignor at y 20 and AdditionalData at y 37. Since 20
    /// + 17 = 37, AdditionalData sits right under the consignor cell, and 37 + 17 = 54 matches the
    /// row height.
    /// </summary>
    private RowTemplate SNormalAddConSelectedTemplate
    {
      get
      {
        RowTemplate template = SNormalSelectedTemplate;
        template.Height = 54;
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.MiddleCenter,
          ForeColor = ThemeColours.IHConsignorText,
          Bounds = new Rectangle(0, 20, -1, 17),
          Name = "Consignor",
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "Consignor" }
        });
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.MiddleCenter,
          ForeColor = ThemeColours.IHAdditionalInfoText,
          Bounds = new Rectangle(0, 37, -1, 17),
          AutoHeight = true,
          Name = "AdditionalData",
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "AdditionalData" }
        });
        return template;
      }
    }

    /// <summary>
    /// Two-line layout, 36 pixels high. The first line matches S_Normal but shows
    /// DisplayedQtyStatus1 as its status. The second line at y 20 holds the consignor (x 0 to 80),
    /// the expected quantity (x 106 to 155) and DisplayedQtyStatus2 from x 167, aligned bottom
    /// right.
    /// </summary>
    private RowTemplate N_NormalTemplate
    {
      get
      {
        RowTemplate template = new RowTemplate() { Height = 36 };
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.MiddleLeft,
          ForeColor = ThemeColours.IHIdentifierText,
          Bounds = new Rectangle(0, 0, 105, 16),
          Name = "DisplayedItemID",
          TextFont = new Font("Tahoma", 9.0f, FontStyle.Bold),
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "DisplayedItemID" },
        });
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.MiddleLeft,
          ForeColor = ThemeColours.IHItemTypeText,
          Bounds = new Rectangle(106, 0, 60, 16),
          Name = "DisplayedItemType",
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "DisplayedItemType" },
        });
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.MiddleRight,
          ForeColor = ThemeColours.IHItemStatusCode1Text,
          Bounds = new Rectangle(167, 0, -1, 16),
          Name = "DisplayedQtyStatus1",
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "DisplayedQtyStatus1" },
        });
        template.CellTemplates.Add(new TextCell() { Bounds = new Rectangle(0, 16, -1, 5), Name = "Padding", CellSource = { SourceType = CellSourceType.Static, ColumnName = "" } });
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.MiddleCenter,
          ForeColor = ThemeColours.IHConsignorText,
          Bounds = new Rectangle(0, 20, 81, 17),
          Name = "Consignor",
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "Consignor" }
        });
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.MiddleCenter,
          ForeColor = ThemeColours.IHItemQtyEntryText,
          Bounds = new Rectangle(106, 20, 50, 16),
          Name = "DisplayedExpQty",
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "DisplayedExpQty" },
        });
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.BottomRight,
          ForeColor = ThemeColours.IHItemStatusCode2Text,
          Bounds = new Rectangle(167, 20, -1, 16),
          Name = "DisplayedQtyStatus2",
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "DisplayedQtyStatus2" },
        });
        return template;
      }
    }

    /// <summary>
    /// Same cells as N_NormalTemplate, with the selection gradient added.
    /// </summary>
    private RowTemplate NNormalSelectedTemplate
    {
      get { RowTemplate template = N_NormalTemplate; template.GradientBackColor = ThemeColours.StandardSelectionListHighlightColor; return template; }
    }

    /// <summary>
    /// Grows the selected two-line row to 54 pixels and puts AdditionalData at y 36, directly under
    /// the 36-pixel base, in dark gray instead of a theme colour.
    /// </summary>
    private RowTemplate NNormalAddSelectedTemplate
    {
      get
      {
        RowTemplate template = NNormalSelectedTemplate;
        template.Height = 54;
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.TopRight,
          ForeColor = Color.DarkGray,
          Bounds = new Rectangle(0, 36, -1, 17),
          AutoHeight = true,
          Name = "AdditionalData",
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "AdditionalData" }
        });
        return template;
      }
    }

    /// <summary>
    /// Adds two status collection cells under the selected two-line layout, both at y 36 with
    /// height -1 and AutoHeight set; the second is anchored to the bottom. The row height stays at
    /// the base 36 pixels.
    /// </summary>
    private RowTemplate NNormalMaskedSelectedTemplate
    {
      get
      {
        // The cast drops any fraction of the width factor before doubling: a factor of 1.5 gives 2
        // * 1 = 2 and a factor of 2.0 gives 4. Both status cells use this value as their x
        // position.
        int rightOffset = 2 * (int)Evvinia.Utils.Scale.Factor.Width;
        RowTemplate template = NNormalSelectedTemplate;
        template.GradientBackColor = ThemeColours.StandardSelectionListHighlightColor;
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.TopRight,
          ForeColor = ThemeColours.IHItemStatusCode1Text,
          Bounds = new Rectangle(rightOffset, 36, -1, -1),
          Name = "ItemStatus1Collection",
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "ItemStatus1Collection" },
          AutoHeight = true
        });
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.TopRight,
          ForeColor = ThemeColours.IHItemStatusCode2Text,
          Bounds = new Rectangle((rightOffset), 36, -1, -1),
          Name = "ItemStatus2Collection",
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "ItemStatus2Collection" },
          AutoHeight = true,
          Anchor = AnchorStyles.Bottom
        });
        return template;
      }
    }

    /// <summary>
    /// The same two status cells as the masked layout, but on top of the 54-pixel additional-data
    /// row, so they start at y 54, below AdditionalData.
    /// </summary>
    private RowTemplate NNormalAddMaskedSelectedTemplate
    {
      get
      {
        // Worked out the same way as in NNormalMaskedSelectedTemplate, from the truncated width
        // factor.
        int rightOffset = 2 * (int)Evvinia.Utils.Scale.Factor.Width;
        RowTemplate template = NNormalAddSelectedTemplate;
        template.GradientBackColor = ThemeColours.StandardSelectionListHighlightColor;
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.TopRight,
          ForeColor = ThemeColours.IHItemStatusCode1Text,
          Bounds = new Rectangle(rightOffset, 54, -1, -1),
          Name = "ItemStatus1Collection",
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "ItemStatus1Collection" },
          AutoHeight = true
        });
        template.CellTemplates.Add(new TextCell()
        {
          Alignment = Alignment.TopRight,
          ForeColor = ThemeColours.IHItemStatusCode2Text,
          Bounds = new Rectangle((rightOffset), 54, -1, -1),
          Name = "ItemStatus2Collection",
          CellSource = { SourceType = CellSourceType.Column, ColumnName = "ItemStatus2Collection" },
          AutoHeight = true,
          Anchor = AnchorStyles.Bottom
        });
        return template;
      }
    }
  }
}
