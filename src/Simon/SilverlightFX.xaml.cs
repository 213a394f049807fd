using System.Windows.Controls;

namespace Simon
{
    /// <summary>
    /// Holds content and can turn it over.
    /// </summary>
    public partial class SilverlightFX : ContentControl
    {
        public SilverlightFX()
        {
            InitializeComponent();
        }

        #region UserMethods

        /// <summary>
        /// Turns the content over once: Flip takes the projection's RotationY from 0 to 360.
        /// </summary>
        public void ExecuteFlip()
        {
            Flip.Begin();
        }

        #endregion
    }
}
