/*
 * Drives the user-info screen. Awake wires five buttons. Start fills both nickname labels from
 * YXConfigurationManager.Nick. The nickname and security buttons reveal their panels by scaling
 * them to one. The back button copies the current nickname to the main menu's label.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NewUserInfoChange : MonoBehaviour
{
        /// <summary>
        /// Assigned in Awake so other scripts can reach this screen.
        /// </summary>
        public static NewUserInfoChange _instance;

        public Button headChangeBtn;
        public Button backBtnFather;
        public Button goldChangeBtn;
        public Button nickNameChangeBtn;
        public Button safeAboutChangeBtn;

        public Text showGoldNumText;
        public Text headNameText;
        public Text headLevelText;
        public Text showNickNameText;

        /// <summary>
        /// These panels are shown by setting their scale to one rather than by activation.
        /// </summary>
        public GameObject changeNickPanel;
        public GameObject safeAboutPanel;

        void Awake()
        {
                _instance=this;
                headChangeBtn.onClick.AddListener(()=>
                        {
                          OnClickHeadChangeBtn();
                        });
                backBtnFather.onClick.AddListener(()=>
                        {
                          OnClickBackBtnFather();
                        });
                goldChangeBtn.onClick.AddListener(()=>
                        {
                          OnClickGoldChangeBtn();
                        });
                nickNameChangeBtn.onClick.AddListener(()=>
                        {
                          OnClickNickNameChangeBtn();
                        });
                safeAboutChangeBtn.onClick.AddListener(()=>
                        {
                          OnClickSafeAboutChangeBtn();
                        });
        }

        void Start()
        {
                InitPanel();
        }

        public void OnClickHeadChangeBtn ()
        {
                print("OnClick   HeadChangeBtn");
        }

        public void OnClickBackBtnFather ()
        {
                print("OnClick   BackBtnFather");
                // GameObject.Find looks up an active object by full hierarchy path. If nothing is
                // found it returns null, and GetComponent then throws. The copy makes an edited
                // nickname appear on the menu.
                GameObject.Find("MenuCanvas/MenuPanel/ImageAndTextRoot/PlayerNickText").GetComponent<Text>().text = YXConfigurationManager.Nick;
        }

        public void OnClickGoldChangeBtn ()
        {
                print("OnClick   GoldChangeBtn");
        }

        public void OnClickNickNameChangeBtn ()
        {
                print("OnClick   NickNameChangeBtn");
                changeNickPanel.transform.localScale = Vector3.one;
                // Prefills the nickname editor with the stored nick. This depends on
                // NewChangeNickPanel._instance having been assigned.
                NewChangeNickPanel._instance.nickInputField.text = YXConfigurationManager.Nick;
        }

        public void OnClickSafeAboutChangeBtn ()
        {
                print("OnClick   SafeAboutChangeBtn");
                safeAboutPanel.transform.localScale = Vector3.one;
        }
        
        /// <summary>
        /// Called only from Start, so the labels do not pick up a later nickname change unless this
        /// is called again.
        /// </summary>
        public void InitPanel ()
        {
                headNameText.text = YXConfigurationManager.Nick;
                showNickNameText.text = YXConfigurationManager.Nick;
        }
}
