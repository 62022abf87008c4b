/*
 * Keeps in one place the web addresses the application opens for its product, support, social,
 * purchase, guide, contact and home pages.
 */
namespace PDFtoTxt
{
    /// <summary>
    /// links
    /// </summary>
    class Links
    {
        /// <summary>
        /// product page
        /// </summary>
        internal const string PRODUCT = "http://www.vendor.example/pdftotxt-converter";
        /// <summary>
        /// support page
        /// </summary>
        internal static readonly string SUPPORT = "http://www.vendor.example/hot-tips/";
        /// <summary>
        /// twitter
        /// </summary>
        internal static readonly string TWITTER = "https://twitter.com/example_user";
        /// <summary>
        /// facebook
        /// </summary>
        internal static readonly string FACEBOOK = "https://www.facebook.com/ExampleVendorPage/";
        /// <summary>
        /// DIRECT_PURCHASE's query string asks for a quantity of one in US dollars.
        /// </summary>
        internal static readonly string PURCHASE = "http://vendor.example/purchase.html";
        /// <summary>
        /// GUIDE holds the same address as SUPPORT. The two are separate fields, so editing one
        /// does not change the other.
        /// </summary>
        internal static readonly string GUIDE = "http://www.vendor.example/hot-tips/";
        internal static readonly string CONTACT = "http://www.vendor.example/contact-us/";
        internal static readonly string DIRECT_PURCHASE = "https://secure.avangate.com/order/checkout.php?PRODS=PRODUCT_ID&QTY=1&CART=1&CARD=1&CURRENCY=USD";
        internal static readonly string HOME = "https://www.vendor.example";
    }
}
