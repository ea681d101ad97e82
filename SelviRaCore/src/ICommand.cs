/*
 * Command-pattern base: each subclass is given a RichTextBox and a kind value through the
 * constructor and performs its action in Execute.
 */
using System.Windows.Forms;

namespace SelviRa.Core
{
    /// <summary>
    /// Command模式角色
    /// </summary>
    public abstract class ICommand
    {
        /// <summary>
        /// RichTextBox
        /// </summary>
        protected RichTextBox Editor;

        /// <summary>
        /// DRASAVELEnum
        /// </summary>
        protected DRASAVELEnum Kind;

        public ICommand(RichTextBox editor, DRASAVELEnum kind)
        {
            Editor = editor;
            Kind = kind;
        }

        public abstract void Execute();
    }
}
