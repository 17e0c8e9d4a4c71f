/*
 * Base form that registers the Office skins and applies the Office 2010 Silver skin.
 */
using System.Windows.Forms;

namespace QuateFen
{
    public class FForm : DevExpress.XtraEditors.XtraForm
    {
        public FForm()
        {
            InitializeComponent();
        }

        public void InitializeComponent()
        {
            DevExpress.UserSkins.OfficeSkins.Register();
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = "Office 2010 Silver";
            Update();
        }
    }
}
