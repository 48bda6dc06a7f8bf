namespace BelveNex.Plugins.SystemPlugin.Printer
{
    /// <summary>What is printed: a document file (the default) or the page at a URL.</summary>
    public enum PrinterType
    {
        Document,
        Url
    }

    /// <summary>Where it is printed: the default printer (the default) or a printer the step names.</summary>
    public enum PrintOnType
    {
        DefaultPrinter,
        Specify
    }
}
