/*
 * Hosts a RibbonLib ribbon in a Windows Forms window and connects a button, a tab and a
 * right-click popup to it. OnLoad first finds or creates the ribbon and builds the command
 * wrappers, then base.OnLoad raises Load, whose RunSnippet handler subscribes to the button. That
 * order matters: buttonTestButton is assigned only in InitRibbonLib, so subscribing earlier would
 * hit a null field. Right-clicking the form shows the ribbon's context popup in place of a
 * WinForms menu.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

using RibbonLib;
using RibbonLib.Controls;
using RibbonLib.Controls.Events;
using RibbonLib.Interop;

namespace ProRibbonTest
{
	public class FormTestProRibbon : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		public RibbonLib.Controls.RibbonButton buttonTestButton;
		public RibbonLib.Controls.RibbonTab tabTabDefault;

		public class RibbonContextMenuStrip : ContextMenuStrip
		{
			private uint contextPopupID;
			private Ribbon ribbon;
			public RibbonContextMenuStrip(Ribbon ribbon, uint contextPopupId)
			{
				this.contextPopupID = contextPopupId;
				this.ribbon = ribbon;
			}
			protected override void OnOpening(CancelEventArgs e)
			{
				this.ribbon.ShowContextPopup(contextPopupID, Cursor.Position.X, Cursor.Position.Y);
				// Cancelling keeps the empty strip hidden, so only the ribbon popup appears at the
				// cursor.
				e.Cancel = true;
			}
		}

	


		#region Runable Snippet https://msdn.microsoft.com/en-us/library/windows/desktop/dd371339.aspx
		public FormTestProRibbon()
		{
			this.InitializeComponent();
			this.Load += new System.EventHandler(this.RunSnippet);
		}

		private void RunSnippet(object sender, System.EventArgs e)
		{

			// RibbonButton.ExecuteEvent
			this.buttonTestButton.ExecuteEvent += delegate (object a, ExecuteEventArgs b) {
				MessageBox.Show("Hello World");
			};
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.SuspendLayout();
			//
			// FormTestProRibbon
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(649, 384);
			this.Name = "FormTestProRibbon";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TestRibbon";
			this.ResumeLayout(false);
		}
		#endregion



		protected override void OnLoad(EventArgs e)
		{
			this.InitRibbonLib();
			base.OnLoad(e);
		}

		private RibbonLib.Ribbon InitRibbonLib(RibbonLib.Ribbon ribbon = null, string ribbonPath = "",
				string ribbonResource = "ProRibbonTest.FormTestProRibbon")
		{
			if (ribbon == null) {
				// Reuses a Ribbon already among the form's controls; a new one is added only when
				// none is found.
				ribbon = this.Controls.Cast<Control>().FirstOrDefault(a => a is Ribbon) as Ribbon;
				if (ribbon == null) {
					ribbon = new Ribbon();
					this.Controls.Add(ribbon);
					// Moves the new ribbon to the last child index, the back of the z-order.
					this.Controls.SetChildIndex(ribbon, Math.Max(0, this.Controls.Count - 1));
				}
			}
			if (!string.IsNullOrEmpty(ribbonPath)) {
				try {
					// Finds the ribbon's non-public two-parameter InitFramework overload whose
					// second parameter is a string. First throws when no match exists, and the
					// catch reports that in a dialog.
					var meth = ribbon.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
								.First(method => method.Name == "InitFramework" && method.GetParameters().Count() == 2
										&& method.GetParameters()[1].ParameterType == typeof(string));
					meth.Invoke(ribbon, new object[] { "APPLICATION_RIBBON", ribbonPath });
				} catch (Exception e) {
					MessageBox.Show(this, "Ribbon could not be loaded." + Environment.NewLine + e.Message, "Error",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			if (!string.IsNullOrEmpty(ribbonResource)) {
				ribbon.ResourceName = ribbonResource;
			}


			// Creating Elements
			this.buttonTestButton = new RibbonLib.Controls.RibbonButton(ribbon: ribbon, commandId: 0x4);
			this.tabTabDefault = new RibbonLib.Controls.RibbonTab(ribbon: ribbon, commandId: 0x3);
			this.ContextMenuStrip = new RibbonContextMenuStrip(ribbon, 0x5);

			return ribbon;

		} // /method


	} // /class
} // /namespace
