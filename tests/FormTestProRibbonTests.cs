/*
 * Tests that a form's ribbon reaches its handlers through the WinForms controls it builds: each
 * test shows the form, finds the item labelled "Test Button", clicks it and expects one message
 * box reading "Hello World".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RibbonLib;
using Xunit;

namespace ProRibbonTest.Tests
{
	public class FormTestProRibbonTests
	{
		// Clicks the item and returns the text of each message box that it shows.
		private static List<string> MessagesOf(ToolStripItem item)
		{
			var messages = new List<string>();
			// If the click opens a modal box, that box's message loop still dispatches these
			// ticks, so each tick reads the box's text from a private field and closes it, letting
			// PerformClick return.
			var timer = new Timer { Interval = 100 };
			timer.Tick += delegate {
				foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList()) {
					messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
					box.Close();
				}
			};
			timer.Start();
			item.PerformClick();
			timer.Dispose();
			return messages;
		}

		private static IEnumerable<ToolStripItem> Items(Control control)
		{
			// A ToolStrip yields its own items; any other control is searched through its
			// children, depth first.
			return (control as ToolStrip)?.Items.Cast<ToolStripItem>()
				?? control.Controls.Cast<Control>().SelectMany(Items);
		}

		[Fact]
		public void TestButtonOnTheRibbonSaysHelloWorld()
		{
			using (var form = new FormTestProRibbon()) {
				form.Show();
				var ribbon = form.Controls.OfType<Ribbon>().Single();
				var button = Items(ribbon).Single(i => i.Text == "Test Button");
				Assert.Equal(new[] { "Hello World" }, MessagesOf(button));
			}
		}

		[Fact]
		public void ContextMenuShowsTheRibbonPopupInItsPlace()
		{
			using (var form = new FormTestProRibbon()) {
				form.Show();
				form.ContextMenuStrip.Show(form, 10, 100);
				// The form's own strip is expected to stay hidden, with a ribbon popup shown
				// instead.
				Assert.False(form.ContextMenuStrip.Visible);
				// The visible popup is found in the private weak-reference list that
				// ToolStripManager keeps.
				var popup = ((IEnumerable<WeakReference>)typeof(ToolStripManager).GetField("toolstrips", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))
					.Select(r => r.Target).OfType<ContextMenuStrip>().Single(s => s.Visible);
				Assert.Equal(new[] { "Hello World" }, MessagesOf(Items(popup).Single(i => i.Text == "Test Button")));
			}
		}
	}
}
