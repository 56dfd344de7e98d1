/*
 * Holds the built-in column layouts for three kinds of document grid: sales lines with item
 * details, service-only sales lines, and customer statements. Each layout is a static array of
 * GridColumn objects. Each ColumnReference is the name text of a TemplateControlReference member,
 * so renaming an enum member changes the stored reference. In every array Order runs 0, 1, 2 and
 * so on in array position, and Visible is true. ExpansionPreference takes each number from 0 to
 * one less than the column count exactly once, and Description always has 0.
 */
using VALNEVIK.Huxley.API.Entities.Documents;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    public static class DefaultTemplateColumns
    {
        /// <summary>
        /// Eight columns for item sales lines. RelativeWidth values sum to 73, and Description at
        /// 22 is the widest entry. ExpansionPreference gives Description 0, Amount 1 and Unit price
        /// 2, while Qty gets 7, the highest value.
        /// </summary>
        public static GridColumn[] SalesItem = {
                new GridColumn() {ColumnReference = TemplateControlReference.ItemsItemId.ToString(), Title = "Item ID",
                    Visible = true, RelativeWidth = 9, Order = 0, ExpansionPreference = 4},
                new GridColumn() {ColumnReference = TemplateControlReference.ItemsDescription.ToString(), Title = "Description",
                    Visible = true, RelativeWidth = 22, Order = 1, ExpansionPreference = 0},
                new GridColumn() {ColumnReference = TemplateControlReference.ItemsUnitOfMeasure.ToString(), Title = "UoM",
                    Visible = true, RelativeWidth = 4, Order = 2, ExpansionPreference = 5},
                new GridColumn() {ColumnReference = TemplateControlReference.ItemsQuantity.ToString(), Title = "Qty",
                    Visible = true, RelativeWidth = 6, Order = 3, ExpansionPreference = 7},
                new GridColumn() {ColumnReference = TemplateControlReference.ItemsUnitPrice.ToString(), Title = "Unit price ($)",
                    Visible = true, RelativeWidth = 8, Order = 4, ExpansionPreference = 2},
                new GridColumn() {ColumnReference = TemplateControlReference.ItemsDiscount.ToString(), Title = "Disc. (%)",
                    Visible = true, RelativeWidth = 9, Order = 5, ExpansionPreference = 3},
                new GridColumn() {ColumnReference = TemplateControlReference.ItemsTax.ToString(), Title = "Tax",
                    Visible = true, RelativeWidth = 5, Order = 6, ExpansionPreference = 6},
                new GridColumn() {ColumnReference = TemplateControlReference.ItemsAmount.ToString(), Title = "Amount ($)",
                    Visible = true, RelativeWidth = 10, Order = 7, ExpansionPreference = 1}
            };

        /// <summary>
        /// Three columns for service sales lines, without item ID, unit, quantity, price or
        /// discount. RelativeWidth sums to 77, with Description alone at 60. Description keeps
        /// ExpansionPreference 0 and Amount keeps 1, as in SalesItem, while Tax moves to 2.
        /// </summary>
        public static GridColumn[] SalesService =
            {
                new GridColumn() {ColumnReference = TemplateControlReference.ItemsDescription.ToString(), Title = "Description",
                    Visible = true, RelativeWidth = 60, Order = 0, ExpansionPreference = 0},
                new GridColumn() {ColumnReference = TemplateControlReference.ItemsTax.ToString(), Title = "Tax",
                    Visible = true, RelativeWidth = 7, Order = 1, ExpansionPreference = 2},
                new GridColumn() {ColumnReference = TemplateControlReference.ItemsAmount.ToString(), Title = "Amount ($)",
                    Visible = true, RelativeWidth = 10, Order = 2, ExpansionPreference = 1}
            };

        /// <summary>
        /// Seven columns for statements, and the fourth reuses the item Description reference.
        /// RelativeWidth here sums to 38, against 73 and 77 in the sales arrays.
        /// ExpansionPreference orders Description 0, Balance due 1, Total paid 2 and Total amount
        /// 3.
        /// </summary>
        public static GridColumn[] Statement =
            {
                new GridColumn() {ColumnReference = TemplateControlReference.StatementDate.ToString(), Title = "Issued date",
                    Visible = true, RelativeWidth = 4, Order = 0, ExpansionPreference = 5},
                new GridColumn() {ColumnReference = TemplateControlReference.StatementInvNo.ToString(), Title = "Invoice no",
                    Visible = true, RelativeWidth = 4, Order = 1, ExpansionPreference = 4},
                new GridColumn() {ColumnReference = TemplateControlReference.StatementCustomerPoNo.ToString(), Title = "Customer PO no",
                    Visible = true, RelativeWidth = 6, Order = 2, ExpansionPreference = 6},
                new GridColumn() {ColumnReference = TemplateControlReference.ItemsDescription.ToString(), Title = "Description",
                    Visible = true, RelativeWidth = 7, Order = 3, ExpansionPreference = 0},
                new GridColumn() {ColumnReference = TemplateControlReference.StatementtotalAmount.ToString(), Title = "Total amount($)",
                    Visible = true, RelativeWidth = 6, Order = 4, ExpansionPreference = 3},
                new GridColumn() {ColumnReference = TemplateControlReference.StatementtotalPaid.ToString(), Title = "Total paid ($)",
                    Visible = true, RelativeWidth = 5, Order = 5, ExpansionPreference = 2},
                new GridColumn() {ColumnReference = TemplateControlReference.StatementBalanceDue.ToString(), Title = "Balance due ($)",
                    Visible = true, RelativeWidth = 6, Order = 6, ExpansionPreference = 1}
            };

    }
}
