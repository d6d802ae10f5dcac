using System;
using System.Windows.Forms;

namespace DALSALIA {
  public partial class BuildStatusDialog: Form {
    /// <summary>
    /// Cancel and Help start disabled in the designer, so only OK responds.
    /// </summary>
    public BuildStatusDialog() {
      InitializeComponent();
    }

    private void btnCancel_Click(object sender, EventArgs e) {

    }

    private void btnHelp_Click(object sender, EventArgs e) {

    }

    private void btnOK_Click(object sender, EventArgs e) {

    }
  }
}
