// Stand-in for the SunnyUI controls (NuGet does not serve SunnyUI here): each is the plain Windows Forms control.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIEditForm : Form { }
    public class UITabControl : TabControl { }
    public class UITextBox : TextBox { }
    public class UILabel : Label { }
    public class UISymbolButton : Button { }
    public class UICheckBox : CheckBox { }
    public class UIComboBox : ComboBox { }
    public class UIProcessBar : ProgressBar { }
    public class UIIntegerUpDown : NumericUpDown { }
    public class UIDataGridView : DataGridView { }
}
