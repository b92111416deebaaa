// Stand-in for the mshtml interop assembly (Internet Explorer's document object model), which no
// registry here serves: only the members that the form's WebBrowser handlers call. WebBrowser does
// not load pages under Mono, so nothing reaches these at run time; they let the form build.
namespace mshtml
{
    public interface IHTMLDocument2
    {
        IHTMLStyleSheetsCollection styleSheets { get; }
    }

    public interface IHTMLStyleSheetsCollection
    {
        int length { get; }
        object item(object pvarIndex);
    }

    public interface IHTMLStyleSheet
    {
        string cssText { get; set; }
    }
}
