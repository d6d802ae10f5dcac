/*
 * A panel derived from InfoPanelBase with no controls of its own: the constructor creates an empty
 * component container and sets font-based scaling, and Dispose releases that container.
 */
namespace DALSALIA
{
	/// <summary>
	///  ScreenPanel 
	/// </summary>
	public class ScreenPanel : InfoPanelBase
    {
        #region Controls

        private System.ComponentModel.IContainer components = null;

        #endregion
        #region constructors
        public ScreenPanel()
		{
			InitializeComponent();
        }
        #endregion

        public void UnLoad()
        {
        }

        #region[Windows Generated Code]   

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// The container is released only on an explicit dispose, while base.Dispose runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
