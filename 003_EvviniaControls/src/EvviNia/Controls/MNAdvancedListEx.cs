/*
 * Provides extension methods on AdvancedList that find row templates by name, create and add
 * missing ones through FactoryX, and work out from row heights which rows fit in the visible area.
 * The template methods return an index into list.Templates: the existing template's index, or the
 * index that Add returns. The visibility methods subtract the header and footer heights from the
 * list height, then add up row heights starting at TopRowOffset and TopRowIndex.
 */
using System;
using System.Windows.Forms;
using log4net;
using Renvaren.Controls.AdvancedList;
using Renvaren.DetailView;
using Evvinia;
using Evvinia.Utils;

namespace Evvinia.Controls
{
    public static class MNAdvancedListEx
    {
        /// <summary>
        /// Only looks up the template, never creates one, and returns -1 when no template has that
        /// name.
        /// </summary>
        public static int GetKnownTemplateIndex(this AdvancedList list, string name)
        {
            RowTemplate template = list.Templates[name];

            if (template == null)
            {
                return -1;
            }
            //it's a known template, find its index
            return list.Templates.IndexOf(template);
        }

        /// <summary>
        /// A missing template is built from the parameters by an ITemplate that FactoryX resolves
        /// from templateName, and the index of the new template comes from Add.
        /// </summary>
        public static int GetTemplateIndex(this AdvancedList list, string templateName, TemplateParameters parameters)
        {
            RowTemplate template = list.Templates[templateName];

            if (template == null)
            {
                //generate a template and return the index
                ITemplate templateBuilder = FactoryX.Create<ITemplate>(templateName);
                template = templateBuilder.GenerateTemplate(parameters);
                return list.Templates.Add(template);
            }
            //it's a known template, find its index
            return list.Templates.IndexOf(template);
        }

        private static RowTemplate GenTemplate(ITemplateGen templateGen, ImageList imageList)
        {

            ITemplate templateBuilder = FactoryX.Create<ITemplate>(templateGen.DisplayTemplate);
            var parameters = new TemplateParameters
                                 {
                                     TemplateImages = imageList,
                                     ElementsVisible = templateGen.ElementsVisible.HasValue && templateGen.ElementsVisible.Value
                                 };
            RowTemplate display = templateBuilder.GenerateTemplate(parameters);
            return display;
        }

        /// <summary>
        /// Works like the name-based overload, keyed on DisplayTemplate, with parameters built by
        /// GenTemplate.
        /// </summary>
        public static int GetTemplateIndex(this AdvancedList taskList, ITemplateGen templateGen, ImageList imageList)
        {
            RowTemplate template = taskList.Templates[templateGen.DisplayTemplate];

            if (template == null)
            {
                //generate a template and return the index
                RowTemplate display = GenTemplate(templateGen, imageList);
                return taskList.Templates.Add(display);
            }
            //it's a known template, find its index
            return taskList.Templates.IndexOf(template);
        }

        /// <summary>
        /// Returns the first row whose bottom reaches or passes the usable height, which may be
        /// only partly visible. With 100 pixels usable, offset 0 and 30-pixel rows from index 5,
        /// the sums go 30, 60, 90, and 90+30 reaches 100 at row 8. If every row fits, it returns
        /// the last index, which is -1 for an empty list.
        /// </summary>
        public static int GetLastVisibleRowIndex(this AdvancedList list)
        {
            int totalHeight = list.TopRowOffset;
            int rowHeight;
            int listHeight = list.Height;


            if (list.ShowHeader)
            {
                listHeight -= list.HeaderHeight;
            }
            if (list.ShowFooter)
            {
                listHeight -= list.FooterHeight;
            }

            //the list could be scrolling down, so we don't want to start at 
            //list.TopRowIndex+list.VisibleRowCount, because there this row might
            //not be visible
            for (int i = list.TopRowIndex; i < list.DataRows.Count; i++)
            {
                rowHeight = list.DataRows[i].Height;
                if (totalHeight + rowHeight >= listHeight)
                {
                    return i;
                }
                totalHeight += rowHeight;
            }
            return list.DataRows.Count - 1;
        }

        /// <summary>
        /// Returns true only when the rows from TopRowIndex end below the usable height; a row that
        /// exactly reaches it counts as full. Three 30-pixel rows in 100 pixels sum to 90, so a new
        /// row would be visible.
        /// </summary>
        public static bool NewRowWouldBeVisible(this AdvancedList list)
        {
            int totalHeight = list.TopRowOffset;
            int listHeight = list.Height;

            if (list.ShowHeader)
            {
                listHeight -= list.HeaderHeight;
            }
            if (list.ShowFooter)
            {
                listHeight -= list.FooterHeight;
            }


            for (int i = list.TopRowIndex; i < list.DataRows.Count; i++)
            {
                totalHeight += list.DataRows[i].Height;
                if (totalHeight >= listHeight)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
