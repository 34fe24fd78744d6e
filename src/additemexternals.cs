using System.Windows.Forms;

namespace NFCALA
{
    public static class additemexternals
    {
        /// <summary>
        /// Centres the given form on the screen when it is shown.
        /// </summary>
        public static void CenterForm(Form form)
        {
            form.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
