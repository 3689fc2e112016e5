/*
 * Implementations write a form's option controls to user settings with Save and put them back with
 * Load.
 */
namespace LANLAVAN.Model
{
    /// <summary>
    /// 对话框选项的保存与恢复（存入用户配置）
    /// </summary>
    public interface ISerializeModel
    {
        void Save(LANLAVAN.Dlg.FrmBase form);

        void Load(LANLAVAN.Dlg.FrmBase form);
    }
}
