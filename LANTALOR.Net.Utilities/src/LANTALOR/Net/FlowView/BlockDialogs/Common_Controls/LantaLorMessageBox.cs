/*
 * Shows a message beside a system icon, with up to three buttons and an optional copy-to-clipboard
 * button. Either constructor first runs the designer layout. It then sets the icon and the button
 * captions, either from a build message severity or from MessageBoxButtons and MessageBoxIcon
 * values. A button click looks up that button's caption in a caption-to-result table, stores the
 * result as the form's DialogResult and closes the form, so the caller reads the outcome from
 * DialogResult.
 */
namespace LANTALOR.Net.FlowView.BlockDialogs.Common_Controls {
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;
  using LANTALOR.Net.Utilities;

  public class LantaLorMessageBox : Form {
    public MessageBoxIcon Icon;
    public MessageBoxButtons Buttons;
    private RichTextBox rtbMessage;
    private Button btn1;
    private Button btn2;
    private ImageList imageList1;
    private Panel panel1;
    private Panel panel2;
    private Button btn3;
    private Button btnCopy;
    /// <summary>
    /// Maps button captions to results. Every caption a visible button can carry must be a key
    /// here, or its click throws KeyNotFoundException; the designer defaults such as "btn1" are not
    /// keys.
    /// </summary>
    private readonly Dictionary<string,DialogResult> _resultMap = new Dictionary<string, DialogResult>
      { {"Yes",DialogResult.Yes},{"No",DialogResult.No},{"Cancel",DialogResult.Cancel},
        {"Retry",DialogResult.Retry},{"Abort",DialogResult.Abort},{"Ignore",DialogResult.Ignore},
        {"OK",DialogResult.OK}};
    /// <summary>
    /// The constructors read this before a caller can set it, and the Load handler reads it again.
    /// Setting it after construction but before showing the form therefore still takes effect.
    /// </summary>
    public bool ShowCopyButton = false;
    private System.ComponentModel.IContainer components = null;

    // message box built from a build message
    public LantaLorMessageBox(BuildMessage msg,string title) {
      InitializeComponent();
      btnCopy.Visible = ShowCopyButton;
      StartPosition = FormStartPosition.CenterParent;
      Text = title;
      // Error and Information use only btn3, captioned OK. Warning shows Yes, No and Cancel and
      // appends a save question to the message before it is displayed. Any other severity leaves
      // all three buttons hidden and panel1 without an image.
      switch (msg.Severity) {
      case Severity.Error:
        panel1.BackgroundImage = SystemIcons.Error.ToBitmap();
        btn3.Visible = true;
        btn3.Text = "OK";
        break;
      case Severity.Warning:
        panel1.BackgroundImage = SystemIcons.Warning.ToBitmap();
        btn1.Visible = true;
        btn1.Text = "Yes";
        btn2.Visible = true;
        btn2.Text = "No";
        btn3.Visible = true;
        btn3.Text = "Cancel";
        msg.Message += "\n\nDo you want to save?";
        break;
      case Severity.Information:
        panel1.BackgroundImage = SystemIcons.Information.ToBitmap();
        btn3.Visible = true;
        btn3.Text = "OK";
        break;
      }
      rtbMessage.Text = msg.Message;
      // Starts the result as None, so nothing is reported until a button sets it.
      DialogResult = DialogResult.None;
    }

    // create a message box
    public LantaLorMessageBox(string msg,string title,
      MessageBoxButtons buttons = MessageBoxButtons.OK,
      MessageBoxIcon icon = MessageBoxIcon.Information) {
      InitializeComponent();
      btnCopy.Visible = ShowCopyButton;
      StartPosition = FormStartPosition.CenterParent;
      Text = title;
      SetIcon(icon);
      SetButtons(buttons);
      rtbMessage.Text = msg;
      DialogResult = DialogResult.None;
    }

    /// <summary>
    /// Error, Warning, Information and Stop share values with Hand, Exclamation, Asterisk and Hand,
    /// so they match these cases too. Question reuses the information icon, and None leaves panel1
    /// blank.
    /// </summary>
    private void SetIcon(MessageBoxIcon icon) {
      switch (icon) {
      case MessageBoxIcon.Hand:
        panel1.BackgroundImage = SystemIcons.Error.ToBitmap();
        break;
      case MessageBoxIcon.Exclamation:
        panel1.BackgroundImage = SystemIcons.Warning.ToBitmap();
        break;
      case MessageBoxIcon.Asterisk:
        panel1.BackgroundImage = SystemIcons.Information.ToBitmap();
        break;
      case MessageBoxIcon.Question:
        panel1.BackgroundImage = SystemIcons.Information.ToBitmap();
        break;
      }
    }

    /// <summary>
    /// Buttons sit right to left as btn1, btn2, btn3 (x = 391, 283, 175), so btn1 is always the
    /// rightmost. For OKCancel and RetryCancel the Cancel caption goes on btn1, at the far right. A
    /// single OK also uses btn1, whereas the BuildMessage constructor puts OK on btn3.
    /// </summary>
    private void SetButtons(MessageBoxButtons buttons) {
      switch (buttons) {
      case MessageBoxButtons.AbortRetryIgnore:
        btn1.Visible = true;
        btn1.Text = "Abort";
        btn2.Visible = true;
        btn2.Text = "Retry";
        btn3.Visible = true;
        btn3.Text = "Ignore";
        break;
      case MessageBoxButtons.OK:
        btn1.Visible = true;
        btn1.Text = "OK";
        btn2.Visible = false;
        btn3.Visible = false;
        break;
      case MessageBoxButtons.OKCancel:
        btn1.Text = "Cancel";
        btn1.Visible = true;
        btn2.Visible = true;
        btn2.Text = "OK";
        btn3.Visible = false;
        break;
      case MessageBoxButtons.RetryCancel:
        btn1.Visible = true;
        btn1.Text = "Cancel";
        btn2.Visible = true;
        btn2.Text = "Retry";
        btn3.Visible = false;
        break;
      case MessageBoxButtons.YesNo:
        btn1.Visible = true;
        btn1.Text = "Yes";
        btn2.Visible = true;
        btn2.Text = "No";
        btn3.Visible = false;
        break;
      case MessageBoxButtons.YesNoCancel:
        btn1.Visible = true;
        btn1.Text = "Yes";
        btn2.Visible = true;
        btn2.Text = "No";
        btn3.Visible = true;
        btn3.Text = "Cancel";
        break;
      }
    }

    /// <summary>
    /// The result comes from the caption, not from the button, so one handler serves whatever label
    /// SetButtons placed on btn1. For example, the caption "Retry" gives DialogResult.Retry.
    /// </summary>
    private void btn1_Click(object sender,EventArgs e) {
      DialogResult = _resultMap[btn1.Text];
      Close();
    }

    private void btn2_Click(object sender,EventArgs e) {
      DialogResult = _resultMap[btn2.Text];
      Close();
    }

    private char _type = '\0';
    private void btn3_Click(object sender,EventArgs e) {
      if (_type == 'E') DialogResult = DialogResult.Cancel;
      // if this is an error Flash Message box - use Cancel for excessive retries & heal
      else DialogResult = _resultMap[btn3.Text];
      Close();
    }

    private void btnCopy_Click(object sender,EventArgs e) {
      // Copies the plain text shown, including any save question appended for a warning.
      Clipboard.SetText(rtbMessage.Text);
    }

    private void LantaLorMessageBox_Load(object sender,EventArgs e) {
      btnCopy.Visible = ShowCopyButton;
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The message text box fills panel2 and both are anchored on all sides, so they grow with the
    /// resizable tool window down to a 447 by 223 minimum. The three result buttons are anchored
    /// bottom-right and the copy button bottom-left. Every button starts hidden until a constructor
    /// shows it.
    /// </summary>
    private void InitializeComponent() {
      components = new System.ComponentModel.Container();
      rtbMessage = new RichTextBox();
      btn1 = new Button();
      btn2 = new Button();
      imageList1 = new ImageList(components);
      panel1 = new Panel();
      panel2 = new Panel();
      btn3 = new Button();
      btnCopy = new Button();
      panel2.SuspendLayout();
      SuspendLayout();
      //
      // rtbMessage
      //
      rtbMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      rtbMessage.BackColor = Color.Cornsilk;
      rtbMessage.BorderStyle = BorderStyle.None;
      rtbMessage.Font = new Font("Microsoft Sans Serif",9.75F,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
      rtbMessage.Location = new Point(8,8);
      rtbMessage.Margin = new Padding(0);
      rtbMessage.Name = "rtbMessage";
      rtbMessage.Size = new Size(390,245);
      rtbMessage.TabIndex = 0;
      rtbMessage.Text = "";
      //
      // btn1
      //
      btn1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btn1.Location = new Point(391,288);
      btn1.Margin = new Padding(4);
      btn1.Name = "btn1";
      btn1.Size = new Size(100,28);
      btn1.TabIndex = 1;
      btn1.Text = "btn1";
      btn1.UseVisualStyleBackColor = true;
      btn1.Visible = false;
      btn1.Click += new EventHandler(btn1_Click);
      //
      // btn2
      //
      btn2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btn2.Location = new Point(283,288);
      btn2.Margin = new Padding(4);
      btn2.Name = "btn2";
      btn2.Size = new Size(100,28);
      btn2.TabIndex = 2;
      btn2.Text = "btn2";
      btn2.UseVisualStyleBackColor = true;
      btn2.Visible = false;
      btn2.Click += new EventHandler(btn2_Click);
      //
      // imageList1
      //
      imageList1.ColorDepth = ColorDepth.Depth8Bit;
      imageList1.ImageSize = new Size(16,16);
      imageList1.TransparentColor = Color.Transparent;
      //
      // panel1
      //
      panel1.BackgroundImageLayout = ImageLayout.Center;
      panel1.Location = new Point(13,37);
      panel1.Margin = new Padding(4);
      panel1.Name = "panel1";
      panel1.Size = new Size(67,62);
      panel1.TabIndex = 3;
      //
      // panel2
      //
      panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      panel2.BackColor = Color.Cornsilk;
      panel2.BorderStyle = BorderStyle.FixedSingle;
      panel2.Controls.Add(rtbMessage);
      panel2.Location = new Point(92,15);
      panel2.Margin = new Padding(0);
      panel2.Name = "panel2";
      panel2.Size = new Size(400,254);
      panel2.TabIndex = 4;
      //
      // btn3
      //
      btn3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btn3.Location = new Point(175,288);
      btn3.Margin = new Padding(4);
      btn3.Name = "btn3";
      btn3.Size = new Size(100,28);
      btn3.TabIndex = 3;
      btn3.Text = "btn3";
      btn3.UseVisualStyleBackColor = true;
      btn3.Visible = false;
      btn3.Click += new EventHandler(btn3_Click);
      //
      // btnCopy
      //
      btnCopy.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      btnCopy.Location = new Point(13,288);
      btnCopy.Margin = new Padding(4);
      btnCopy.Name = "btnCopy";
      btnCopy.Size = new Size(89,28);
      btnCopy.TabIndex = 5;
      btnCopy.Text = "Copy Text";
      btnCopy.UseVisualStyleBackColor = true;
      btnCopy.Visible = false;
      btnCopy.Click += new EventHandler(btnCopy_Click);
      //
      // LantaLorMessageBox
      //
      AutoScaleDimensions = new SizeF(8F,16F);
      AutoScaleMode = AutoScaleMode.Font;
      AutoSizeMode = AutoSizeMode.GrowAndShrink;
      BackColor = SystemColors.Control;
      ClientSize = new Size(507,331);
      Controls.Add(btnCopy);
      Controls.Add(panel2);
      Controls.Add(btn3);
      Controls.Add(btn2);
      Controls.Add(panel1);
      Controls.Add(btn1);
      FormBorderStyle = FormBorderStyle.SizableToolWindow;
      Margin = new Padding(4);
      MaximizeBox = false;
      MinimizeBox = false;
      MinimumSize = new Size(447,223);
      Name = "LantaLorMessageBox";
      Text = "ShowMessage";
      Load += new EventHandler(LantaLorMessageBox_Load);
      panel2.ResumeLayout(false);
      ResumeLayout(false);
    }

  }
}
