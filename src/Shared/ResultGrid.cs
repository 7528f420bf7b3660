using System.Collections.Generic;
using Sunny.UI;

namespace Obsalin.Shared
{
    public class ResultGrid : UIDataGridView
    {
        public List<Lead> Datas { get; } = new List<Lead>();

        public void ShowDatas()
        {
            // Clearing first forces a rebind, since reassigning the same list instance would not
            // refresh the rows.
            DataSource = null;
            DataSource = Datas;
        }
    }
}
