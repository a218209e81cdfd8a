/*
 * Drives the security panel. It shows the stored phone number, hides itself by scaling to zero
 * when the back button is pressed, and opens the phone-change or password-change panels by scaling
 * them to one. The password panel is prefilled with the stored phone through
 * NewChangePasswordPanel._instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SafeAboutPanel : MonoBehaviour
{
        public static SafeAboutPanel _instance;

        public Button backBtnFather;
        public Button changePhoneBtn;
        public Button changePasswordBtn;

        public Text showPhoneText;

        public GameObject changePasswordPanel;
        public GameObject changePhonePanel;

        void Awake()
        {
                _instance=this;

                backBtnFather.onClick.AddListener(()=>
                        {
                          OnClickBackBtnFather();
                        });
                changePhoneBtn.onClick.AddListener(()=>
                        {
                          OnClickChangePhoneBtn();
                        });
                changePasswordBtn.onClick.AddListener(()=>
                        {
                          OnClickChangePasswordBtn();
                        });

        }


        void Start()
        {
                InitPanel();
        }

        public void OnClickBackBtnFather ()
        {
                transform.localScale = Vector3.zero;
        }

        public void OnClickChangePhoneBtn ()
        {
                changePhonePanel.transform.localScale = Vector3.one;
        }

        public void OnClickChangePasswordBtn ()
        {
                changePasswordPanel.transform.localScale = Vector3.one;
                // NewChangePasswordPanel assigns _instance in its Awake, so its object must have
                // been active at least once or this reference is null.
                NewChangePasswordPanel._instance.phoneNumInputField.text = YXConfigurationManager.Phone;
        }

        /// <summary>
        /// Runs once in Start; after a phone change, NewChangePhonePanel's close routine rewrites
        /// this label.
        /// </summary>
        public void InitPanel ()
        {
                showPhoneText.text = YXConfigurationManager.Phone;
        }
}
