/*
 * Fluent counterpart of the core example. Each Add returns a builder whose setters chain, and
 * groups and items are filled inside nested lambdas. The button font gets colour #00008b and
 * weight bold, and FindItem receives a lambda that calls Find("prices") and then Caption("Price
 * list"). The two renders are then printed.
 */
using System;
using System.Web.Mvc;
using Norsarex.PanelBar.Mvc;

// Builds a bar as a Razor view would, then prints its markup and About text.
public static class Program
{
    public static void Main()
    {
        // The extension is called on a null HtmlHelper cast because a console program has no view
        // to supply one.
        PanelBarBuilder panelBar = ((HtmlHelper)null).Norsarex_PanelBar()
            .Groups(groups =>
            {
                groups.Add().Caption("Products").Items(items =>
                {
                    items.Add().Caption("Catalogue").URL("/products/catalogue").ID("catalogue");
                    items.Add().Caption("Prices").URL("/products/prices").ID("prices");
                });
                groups.Add().Caption("Support").Items(items =>
                {
                    items.Add().Caption("Contact").URL("/support/contact").ID("contact");
                    items.Add().Caption("Downloads").URL("/support/downloads").ID("downloads");
                });
            })
            .ButtonFont(font => font.Color("#00008b").Weight("bold"))
            .FindItem(find => find.Find("prices").Caption("Price list"));

        Console.WriteLine(panelBar.RenderControl());
        Console.WriteLine();
        Console.WriteLine(panelBar.RenderAbout());
    }
}
