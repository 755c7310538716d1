using System;
using Norsarex.PanelBar.Core;

// Builds a bar of two groups with two items each and prints its markup and About text.
PanelBar panelBar = new PanelBar();
Group group = panelBar.Groups.Add();
group.Caption = "Products";
Item item = group.Items.Add();
item.Caption = "Catalogue";
item.URL = "/products/catalogue";
item.ID = "catalogue";
item = group.Items.Add();
item.Caption = "Prices";
item.URL = "/products/prices";
item.ID = "prices";
group = panelBar.Groups.Add();
group.Caption = "Support";
item = group.Items.Add();
item.Caption = "Contact";
item.URL = "/support/contact";
item.ID = "contact";
item = group.Items.Add();
item.Caption = "Downloads";
item.URL = "/support/downloads";
item.ID = "downloads";
panelBar.ItemFont.Color = "#ffff00";

Console.WriteLine(panelBar.RenderControl());
Console.WriteLine();
Console.WriteLine(panelBar.RenderAbout());
