/*
 * Tests lookup, insertion and removal on the group and item collections of a bar. A string key can
 * match a caption, an ID or a position written as text, and a caption wins over a position with
 * the same text. Out-of-range positions and unknown keys throw a plain Exception.
 */
using System;
using Norsarex.PanelBar.Core;
using Xunit;

namespace Norsarex.PanelBar.Core.Tests
{
	public class CollectionTests
	{
		[Fact]
		public void FindItemSearchesEveryGroup()
		{
			PanelBar panelBar = RenderTests.TwoGroups();
			// FindItem searches past the first group: "id10" is the first item of group 1 in
			// TwoGroups.
			Assert.Same(panelBar.Groups[1].Items[0], panelBar.FindItem("id10"));
			Assert.Throws<Exception>(() => panelBar.FindItem(null));
			// ID matching is case-sensitive, so "ID10" throws.
			Assert.Throws<Exception>(() => panelBar.FindItem("ID10"));
		}

		[Fact]
		public void GroupsAddRemoveAndIndexByCaptionIdOrPosition()
		{
			Groups groups = new PanelBar().Groups;
			Group first = groups.Add();
			Group last = groups.Add();
			// Add(1) inserts between the two, pushing last to position 2.
			Group middle = groups.Add(1);
			Assert.Same(middle, groups[1]);
			Assert.Same(last, groups[2]);
			first.Caption = "1";
			last.ID = "end";
			Assert.Same(first, groups["1"]);
			Assert.Same(last, groups["end"]);
			// "2" matches no caption or ID, so it is read as a position and finds last.
			Assert.Same(last, groups["2"]);
			Assert.Throws<Exception>(() => groups["none"]);
			Assert.Throws<Exception>(() => groups[3]);
			Assert.Throws<Exception>(() => groups.Add(4));
			Assert.Throws<Exception>(() => groups.Remove(-1));
			groups.Remove("end");
			groups.Remove(0);
			Assert.Same(middle, groups[0]);
			Assert.Equal(1, groups.Count);
		}

		[Fact]
		public void ItemsAddRemoveAndIndexByCaptionIdOrPosition()
		{
			Items items = new PanelBar().Groups.Add().Items;
			Item first = items.Add();
			Item second = items.Add();
			Item inserted = items.Add(0);
			second.Caption = "0";
			first.ID = "first";
			// Add(0) moved second to position 2, yet "0" finds second by its caption and not
			// inserted at position 0.
			Assert.Same(second, items["0"]);
			Assert.Same(first, items["first"]);
			Assert.Same(second, items["2"]);
			Assert.Throws<Exception>(() => items["3"]);
			Assert.Throws<Exception>(() => items[-1]);
			items.Remove("first");
			Assert.Same(inserted, items[0]);
			// After one removal two items remain, so 2 is out of range.
			Assert.Throws<Exception>(() => items.Remove(2));
			items.Clear();
			Assert.Equal(0, items.Count);
		}
	}
}
