using System;

namespace VALNEVIK.Huxley.API.Entities.Documents
{
    /// <summary>
    /// A column of the line grid of a form template (stored in the template's serialised
    /// configuration).
    /// </summary>
    [Serializable]
    public class GridColumn
    {
        /// <summary>The template control the column shows.</summary>
        public string ColumnReference { get; set; }

        public string Title { get; set; }

        public bool Visible { get; set; }

        /// <summary>Share of the grid width, relative to the other columns.</summary>
        public int RelativeWidth { get; set; }

        /// <summary>Position of the column, from 0.</summary>
        public int Order { get; set; }

        /// <summary>Which column widens first when there is room to spare (0 first).</summary>
        public int ExpansionPreference { get; set; }
    }
}
