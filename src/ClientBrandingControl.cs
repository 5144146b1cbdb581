/*
 * A transparent user control that stacks an optional logo and up to three white-backed text blocks
 * from top to bottom, then sizes itself to fit. The ClientLogo, CustName, ClientName and
 * ClientInfo properties only store values. Nothing shows until UpdateLayout copies them into the
 * child controls, hides any part whose value is null or empty, and places each visible part below
 * the one before it.
 */
using System.Windows.Forms;
using System.Drawing;

namespace LORDETRA
{
    class ClientBrandingControl : UserControl
    {

        public ClientBrandingControl() : base()
        {
            InitializeComponent();

            // This style has to be on before BackColor is set to Transparent, because a control
            // without it rejects a transparent back color.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }


        private PictureBox picLogo;
		private Label lblCreatedFor;
		private Label lblCustName;
		private Label lblDesignedBy;
		private Label lblClientName;
		private Label lblClientInfo;

		// Required by the Windows Form Designer
		private void InitializeComponent()
        {
            picLogo = new PictureBox();
            lblCreatedFor = new Label();
            lblCustName = new Label();
            lblDesignedBy = new Label();
            lblClientName = new Label();
            lblClientInfo = new Label();
            SuspendLayout();
            // 
            // picLogo
            // 
            picLogo.Name = "picLogo";
            picLogo.AutoSize = true;
            picLogo.TabStop = false;
            picLogo.SizeMode = PictureBoxSizeMode.AutoSize;

            Controls.Add(picLogo);
            // 
            // lblCreatedFor
            // 
            lblCreatedFor.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point);
            lblCreatedFor.ForeColor = Color.FromArgb(0, 33, 222);
            lblCreatedFor.BackColor = Color.White;
            lblCreatedFor.AutoSize = true;
            lblCreatedFor.TabStop = false;
            lblCreatedFor.Text = "Created For:";
            lblCreatedFor.Padding = new Padding(3, 0, 3, 0);
            Controls.Add(lblCreatedFor);

            lblCustName.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular, GraphicsUnit.Point);
            lblCustName.ForeColor = Color.Black;
            lblCustName.BackColor = Color.White;
            lblCustName.AutoSize = true;
            lblCustName.TabStop = false;
            Controls.Add(lblCustName);
            // 
            // lblDesignedBy
            // 

            lblDesignedBy.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point);
            lblDesignedBy.ForeColor = Color.FromArgb(0, 33, 222);
            lblDesignedBy.BackColor = Color.White;
            lblDesignedBy.AutoSize = true;
            lblDesignedBy.TabStop = false;
            lblDesignedBy.Text = "Designed By:";
            lblDesignedBy.Padding = new Padding(3, 0, 3, 0);
            Controls.Add(lblDesignedBy);
            // 
            // lblClientName
            // 
            lblClientName.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular, GraphicsUnit.Point);
            lblClientName.ForeColor = Color.Black;
            lblClientName.BackColor = Color.White;
            lblClientName.AutoSize = true;
            lblClientName.TabStop = false;
            Controls.Add(lblClientName);
            // 
            // lblClientInfo
            // 
            lblClientInfo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point);
            lblClientInfo.ForeColor = Color.Black;
            lblClientInfo.BackColor = Color.White;
            lblClientInfo.AutoSize = true;
            lblClientInfo.TabStop = false;
            lblClientInfo.Padding = new Padding(3);
            Controls.Add(lblClientInfo);

            ResumeLayout(false);
        }

        private string mClientName;

        public string ClientName
        {
            get { return mClientName; }
            set { mClientName = value; }
        }

        private string mClientInfo;

        public string ClientInfo
        {
            get { return mClientInfo; }
            set { mClientInfo = value; }
        }

        private Image mClientLogo;

        public Image ClientLogo
        {
            get { return mClientLogo; }
            set { mClientLogo = value; }
        }

        private string mCustName;

        public string CustName
        {
            get { return mCustName; }
            set { mCustName = value; }
        }

        /// <summary>
        /// This is a floor for Width. Without a logo the width is always reset to exactly this
        /// value; with a logo it is raised to it only when narrower.
        /// </summary>
        private const int minimumWidth = 300;

        public void UpdateLayout()
        {
            SuspendLayout();
            // Running y position for the next visible block. For example, a logo whose Bottom is
            // 80 puts the next block at 100.
            int offset = 0;

            if (mClientLogo != null)
            {
                picLogo.Image = mClientLogo;

                picLogo.Visible = true;
                offset = picLogo.Bottom + 20;
            }
            else
            {
                picLogo.Visible = false;
                Width = minimumWidth;
            }

            if (Width < minimumWidth)
            {
                Width = minimumWidth;
            }

            if (!string.IsNullOrEmpty(mCustName))
            {
                lblCreatedFor.Visible = true;
                lblCreatedFor.Top = offset;
                offset = lblCreatedFor.Bottom;

                lblCustName.Visible = true;
                lblCustName.Text = mCustName;
                lblCustName.Top = offset;
                offset = lblCustName.Bottom + 10;
            }
            else
            {
                lblCreatedFor.Visible = false;
                lblCustName.Visible = false;
            }

            if (!string.IsNullOrEmpty(mClientName))
            {
                lblDesignedBy.Visible = true;
                lblDesignedBy.Top = offset;
                offset = lblDesignedBy.Bottom;

                lblClientName.Visible = true;
                lblClientName.Text = mClientName;
                lblClientName.Top = offset;
                offset = lblClientName.Bottom + 10;
            }
            else
            {
                lblDesignedBy.Visible = false;
                lblClientName.Visible = false;
            }

            if (!string.IsNullOrEmpty(mClientInfo))
            {
                lblClientInfo.Visible = true;
                lblClientInfo.Text = mClientInfo;
                // These 10 pixels come on top of the 10 already added after the client name. So a
                // client name ending at 150 puts this label at 170.
                lblClientInfo.Top = offset + 10;
                offset = lblClientInfo.Bottom;
            }
            else
            {
                lblClientInfo.Visible = false;
            }

            // With no logo and all three strings empty, offset stays 0 and the control collapses
            // to zero height.
            Height = offset;

            ResumeLayout();
        }
    }
}
