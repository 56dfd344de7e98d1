using VALNEVIK.Huxley.API.Entities.Documents;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  /// <summary>
  /// Layout settings for invoices, quotes and statements: column sets for each document type, plus
  /// branding, logo, title and terms options.
  /// </summary>
  public class Configuration
  {
    /// <summary>
    /// Gets and sets the document columns for statements and Invoices 
    /// </summary>
    public GridColumn[] StatementInvoiceColumns { get; set; }
    
    /// <summary>
    /// Gets and sets the document columns for Invoices Item documents
    /// </summary>
    public GridColumn[] InvoiceItemColumns { get; set; }

    /// <summary>
    /// Gets and sets the document columns for Invoices Time Billing documents
    /// </summary>
    public GridColumn[] InvoiceServiceColumns { get; set; }

    /// <summary>
    /// Gets and sets the document columns for Quotes Item documents
    /// </summary>
    public GridColumn[] QuoteItemColumns { get; set; }

    /// <summary>
    /// Gets and sets the document columns for Quotes Time Billing documents
    /// </summary>
    public GridColumn[] QuoteServiceColumns { get; set; }

    /// <summary>
    /// Gets and sets the document Business Details Options
    /// </summary>
    public string[] BusinessDetailsOptions;
    public string FeatureColour;
    public string HeaderBusinessStyle;
    public string HeaderTextColour;

    /// <summary>
    /// Gets and sets whether to place the logo to the left or to the right
    /// True for left and false for right
    /// </summary>
    public bool LogoPlacementLeft;
    /// <summary>
    /// No units or range are enforced here; any value is passed on as given.
    /// </summary>
    public int LogoSize;
    public bool UseAddressEnvelopePosition;
    /// <summary>
    /// Null when no company image has been chosen.
    /// </summary>
    public int? CompanyImageId;

    public string TermsAndConditions;
    public bool ShowTermsAndConditions;
    /// <summary>
    /// The custom title is kept even while UseInvoiceTitle is false, so turning the flag back on
    /// restores it.
    /// </summary>
    public string InvoiceTitle = null;
    public bool UseInvoiceTitle;
    public bool UseBrandLogo;
  }
}
