/*
 * Code-behind for a WPF user control; its constructor loads the control's XAML-defined content.
 */
namespace GmailManager.Controls {
    using System.Windows;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// MessageBanner
    /// </summary>
    public partial class MessageBanner : System.Windows.Controls.UserControl {
        
        public MessageBanner() {
            // Builds the child elements declared in the XAML; without this call the control stays
            // empty.
            InitializeComponent();
        }
    }
}
