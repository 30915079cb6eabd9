/*
 * Shows modal Windows Forms message boxes with one OK button, with an information or error icon;
 * each call blocks until the box closes.
 */
using System.Windows.Forms;

namespace Utlity
{
    /// <summary>
    /// 提示框：桌面程序的模态消息框
    /// </summary>
    public static class MessageDxUtil
    {
        public static void ShowTips(string message)
        {
            MessageBox.Show(message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowError(string message)
        {
            MessageBox.Show(message, "错误信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
