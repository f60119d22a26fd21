// A plain stand-in for RibbonLib and the Windows Ribbon framework under it, which only Windows
// has: it reads the same ribbon markup and shows it with ordinary WinForms controls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using RibbonLib.Controls;
using RibbonLib.Controls.Events;

namespace RibbonLib.Interop
{
}

namespace RibbonLib
{
	public class Ribbon : Control
	{
		private static readonly XNamespace ns = "http://schemas.microsoft.com/windows/2009/Ribbon";
		internal readonly Dictionary<uint, object> controls = new Dictionary<uint, object>();
		private XDocument markup;
		private string resourceName;

		public Ribbon()
		{
			this.Dock = DockStyle.Top;
			this.Height = 56;
		}

		public string ResourceName {
			get { return this.resourceName; }
			set {
				this.resourceName = value;
				this.Load(XDocument.Load(this.FindForm().GetType().Assembly.GetManifestResourceStream(value)));
			}
		}

		private void InitFramework(string ribbonName, string path)
		{
			this.Load(XDocument.Load(path));
		}

		// Shows, at the screen point (x, y), the ContextMenu that the ContextMap of that command id names.
		public void ShowContextPopup(uint contextPopupId, int x, int y)
		{
			var map = this.markup.Descendants(ns + "ContextMap").First(m => (uint)this.Command(m, "Id") == contextPopupId);
			var popup = new ContextMenuStrip();
			this.AddButtons(popup, this.markup.Descendants(ns + "ContextMenu")
				.First(m => (string)m.Attribute("Name") == (string)map.Attribute("ContextMenu")));
			popup.Show(x, y);
		}

		private void Load(XDocument markup)
		{
			this.markup = markup;
			var tabs = new TabControl { Dock = DockStyle.Fill };
			foreach (var tab in markup.Descendants(ns + "Tab")) {
				var page = new TabPage((string)this.Command(tab, "LabelTitle"));
				var strip = new ToolStrip();
				this.AddButtons(strip, tab);
				page.Controls.Add(strip);
				tabs.TabPages.Add(page);
			}
			this.Controls.Clear();
			this.Controls.Add(tabs);
		}

		// Each Button below parent becomes an item that executes the RibbonButton of its command id.
		private void AddButtons(ToolStrip strip, XElement parent)
		{
			foreach (var button in parent.Descendants(ns + "Button")) {
				var id = (uint)this.Command(button, "Id");
				strip.Items.Add((string)this.Command(button, "LabelTitle"), null, delegate {
					this.controls.TryGetValue(id, out var control);
					(control as RibbonButton)?.Execute();
				});
			}
		}

		private XAttribute Command(XElement element, string attribute)
		{
			return this.markup.Descendants(ns + "Command")
				.First(c => (string)c.Attribute("Name") == (string)element.Attribute("CommandName")).Attribute(attribute);
		}
	}
}

namespace RibbonLib.Controls
{
	public class RibbonButton
	{
		public event EventHandler<ExecuteEventArgs> ExecuteEvent;

		public RibbonButton(Ribbon ribbon, uint commandId)
		{
			ribbon.controls[commandId] = this;
		}

		internal void Execute()
		{
			this.ExecuteEvent?.Invoke(this, new ExecuteEventArgs());
		}
	}

	public class RibbonTab
	{
		public RibbonTab(Ribbon ribbon, uint commandId)
		{
			ribbon.controls[commandId] = this;
		}
	}
}

namespace RibbonLib.Controls.Events
{
	public class ExecuteEventArgs : EventArgs
	{
	}
}
