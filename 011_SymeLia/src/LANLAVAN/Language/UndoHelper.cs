/*
 * Called at startup to empty the shared undo store in KCommFunc, so no earlier steps can be
 * undone. It does nothing while that store is null.
 */
using SymeLia.Common;
using SymeLia.Common.Units;

namespace LANLAVAN.Language
{
    /// <summary>
    /// 撤销辅助：启动时清空上一次会话留下的撤销步骤
    /// </summary>
    public static class UndoHelper
    {
        public static void InitUndoHelper()
        {
            if (KCommFunc.m_UndoUtilities != null)
            {
                KCommFunc.m_UndoUtilities.Clear();
            }
        }
    }
}
