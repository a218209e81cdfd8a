using UnityEngine;

namespace CFramework
{
    /// <summary>
    /// The control of a UI that GUIManager opens: InitData when it opens, UpdateData when it is updated.
    /// </summary>
    public abstract class BaseUIControl : MonoBehaviour
    {
        public abstract void InitData(object param = null);

        public abstract void UpdateData(object param = null);

        public void Close()
        {
            GUIManager.Instance().CloseUI(this);
        }
    }
}
