/*
 * Lets the user edit one device IP address stored under the node key "[node],IpAddress". The
 * constructor registers the label caption as that key's title, and DoDataExchange copies the
 * address between the IP control and the saved settings in the direction bSave chooses.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.MIT_QNUE
{
	public class MIT_QNUE_MachineLANControl : DriverControl
	{
		#region MIT_QNUE_NODE_KEYS
		private const string MIT_QNUE_NODE_KEY_IPADDRESS = "IpAddress";
		#endregion
		#region Controls
        private System.Windows.Forms.Label lbIPAddress;
		private BradeVel.BaseClasses.EditDriver.IPControl IpCtrlIpAddress;
        private System.Windows.Forms.Button btDefault;
		private System.ComponentModel.IContainer components = null;
		#endregion

		private void btDefault_Click(object sender, System.EventArgs e)
		{
            SetDefaultValue(true);
		}

		public MIT_QNUE_MachineLANControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Group = "guimachinelan";
			// This must run after InitializeComponent, because lbIPAddress is null until then and
			// its Text is loaded from resources.
			m_TitleTbl[String.Format("[node],{0}", MIT_QNUE_NODE_KEY_IPADDRESS)]	= lbIPAddress.Text;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MIT_QNUE_MachineLANControl));
			this.lbIPAddress = new System.Windows.Forms.Label();
			this.IpCtrlIpAddress = new BradeVel.BaseClasses.EditDriver.IPControl();
			this.btDefault = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbIPAddress
			// 
			this.lbIPAddress.AccessibleDescription = ((string)(resources.GetObject("lbIPAddress.AccessibleDescription")));
			this.lbIPAddress.AccessibleName = ((string)(resources.GetObject("lbIPAddress.AccessibleName")));
			this.lbIPAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbIPAddress.Anchor")));
			this.lbIPAddress.AutoSize = ((bool)(resources.GetObject("lbIPAddress.AutoSize")));
			this.lbIPAddress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbIPAddress.Dock")));
			this.lbIPAddress.Enabled = ((bool)(resources.GetObject("lbIPAddress.Enabled")));
			this.lbIPAddress.Font = ((System.Drawing.Font)(resources.GetObject("lbIPAddress.Font")));
			this.lbIPAddress.Image = ((System.Drawing.Image)(resources.GetObject("lbIPAddress.Image")));
			this.lbIPAddress.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbIPAddress.ImageAlign")));
			this.lbIPAddress.ImageIndex = ((int)(resources.GetObject("lbIPAddress.ImageIndex")));
			this.lbIPAddress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbIPAddress.ImeMode")));
			this.lbIPAddress.Location = ((System.Drawing.Point)(resources.GetObject("lbIPAddress.Location")));
			this.lbIPAddress.Name = "lbIPAddress";
			this.lbIPAddress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbIPAddress.RightToLeft")));
			this.lbIPAddress.Size = ((System.Drawing.Size)(resources.GetObject("lbIPAddress.Size")));
			this.lbIPAddress.TabIndex = ((int)(resources.GetObject("lbIPAddress.TabIndex")));
			this.lbIPAddress.Text = resources.GetString("lbIPAddress.Text");
			this.lbIPAddress.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbIPAddress.TextAlign")));
			this.lbIPAddress.Visible = ((bool)(resources.GetObject("lbIPAddress.Visible")));
			// 
			// IpCtrlIpAddress
			// 
			this.IpCtrlIpAddress.AccessibleDescription = ((string)(resources.GetObject("IpCtrlIpAddress.AccessibleDescription")));
			this.IpCtrlIpAddress.AccessibleName = ((string)(resources.GetObject("IpCtrlIpAddress.AccessibleName")));
			this.IpCtrlIpAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("IpCtrlIpAddress.Anchor")));
			this.IpCtrlIpAddress.AutoScroll = ((bool)(resources.GetObject("IpCtrlIpAddress.AutoScroll")));
			this.IpCtrlIpAddress.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("IpCtrlIpAddress.AutoScrollMargin")));
			this.IpCtrlIpAddress.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("IpCtrlIpAddress.AutoScrollMinSize")));
			this.IpCtrlIpAddress.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("IpCtrlIpAddress.BackgroundImage")));
			this.IpCtrlIpAddress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("IpCtrlIpAddress.Dock")));
			this.IpCtrlIpAddress.Enabled = ((bool)(resources.GetObject("IpCtrlIpAddress.Enabled")));
			this.IpCtrlIpAddress.Font = ((System.Drawing.Font)(resources.GetObject("IpCtrlIpAddress.Font")));
			this.IpCtrlIpAddress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("IpCtrlIpAddress.ImeMode")));
			this.IpCtrlIpAddress.Location = ((System.Drawing.Point)(resources.GetObject("IpCtrlIpAddress.Location")));
			this.IpCtrlIpAddress.Name = "IpCtrlIpAddress";
			this.IpCtrlIpAddress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("IpCtrlIpAddress.RightToLeft")));
			this.IpCtrlIpAddress.Size = ((System.Drawing.Size)(resources.GetObject("IpCtrlIpAddress.Size")));
			this.IpCtrlIpAddress.TabIndex = ((int)(resources.GetObject("IpCtrlIpAddress.TabIndex")));
			this.IpCtrlIpAddress.Visible = ((bool)(resources.GetObject("IpCtrlIpAddress.Visible")));
			// 
			// btDefault
			// 
			this.btDefault.AccessibleDescription = ((string)(resources.GetObject("btDefault.AccessibleDescription")));
			this.btDefault.AccessibleName = ((string)(resources.GetObject("btDefault.AccessibleName")));
			this.btDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btDefault.Anchor")));
			this.btDefault.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btDefault.BackgroundImage")));
			this.btDefault.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btDefault.Dock")));
			this.btDefault.Enabled = ((bool)(resources.GetObject("btDefault.Enabled")));
			this.btDefault.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btDefault.FlatStyle")));
			this.btDefault.Font = ((System.Drawing.Font)(resources.GetObject("btDefault.Font")));
			this.btDefault.Image = ((System.Drawing.Image)(resources.GetObject("btDefault.Image")));
			this.btDefault.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btDefault.ImageAlign")));
			this.btDefault.ImageIndex = ((int)(resources.GetObject("btDefault.ImageIndex")));
			this.btDefault.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btDefault.ImeMode")));
			this.btDefault.Location = ((System.Drawing.Point)(resources.GetObject("btDefault.Location")));
			this.btDefault.Name = "btDefault";
			this.btDefault.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btDefault.RightToLeft")));
			this.btDefault.Size = ((System.Drawing.Size)(resources.GetObject("btDefault.Size")));
			this.btDefault.TabIndex = ((int)(resources.GetObject("btDefault.TabIndex")));
			this.btDefault.Text = resources.GetString("btDefault.Text");
			this.btDefault.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btDefault.TextAlign")));
			this.btDefault.Visible = ((bool)(resources.GetObject("btDefault.Visible")));
			this.btDefault.Click += new System.EventHandler(this.btDefault_Click);
			// 
			// MIT_QNUE_MachineLANControl
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.btDefault);
			this.Controls.Add(this.IpCtrlIpAddress);
			this.Controls.Add(this.lbIPAddress);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "MIT_QNUE_MachineLANControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);
		}
		#endregion

		public override uint DoDataExchange(bool bSave)
		{
			// This uses the same key string as the title entry in the constructor, so the two must
			// change together.
			DDX_Text(bSave, IpCtrlIpAddress, String.Format("[node],{0}", MIT_QNUE_NODE_KEY_IPADDRESS));
			return 0;
		}
	}
}
