/*
 * Lets the player drag this object with one finger and pinch-scale it with two. Update only
 * records touch positions and finger distances, and LateUpdate applies them to localPosition and
 * localScale later in the same frame. In half-screen mode, touches whose y is below 0.5622189 ×
 * Screen.width are ignored. A touch above that band that misses every collider hides the ePendant
 * UI and switches to full-screen mode. SetMode lets other code change the mode directly.
 */
using UnityEngine;
using CFramework;

public class TouchListener : MonoBehaviour {
    //操作模式，0为半场
    public const int MODE_HALF_SCREEN = 0;
    //操作模式，1为全场（无左右分割的区域）
    public const int MODE_FULL_SCREEN = 1;
    //触摸移动操作模式
    private float old_local_x;
    private float old_local_y;
    private float new_x;
    private float new_y;
    private float old_x;
    private float old_y;

    //屏幕宽高比
    private float aspect;

    //本次相比于上一次的放大倍数
    private float old_distance;
    private float new_distance;

    private bool canMove;

    private Camera m_Camera;
    private RaycastHit castHit;


    //当前操作模式，默认为半场模式
    public int mode;

    void Awake()
    {
        m_Camera = Camera.main;
        // Computed once; for a 1080×1920 screen aspect is 0.5625.
        aspect = 1.0f * Screen.width / Screen.height;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                // Each touch drags only if it begins on this object, whatever an earlier one did.
                canMove = false;
                if(mode == MODE_HALF_SCREEN)
                {
                    // The threshold uses Screen.width, not height: with width 1080 it is about 607
                    // px from the bottom.
                    if(touch.position.y < 0.5622189f*Screen.width)
                    {
                        //只响应上半场操作
                        return;
                    }
                }
                Ray ray = m_Camera.ScreenPointToRay(Input.GetTouch(0).position);
                if (Physics.Raycast(ray, out castHit, 100))
                {
                    if (castHit.collider.gameObject == this.gameObject)
                    {
                        // canMove becomes true only on a direct hit, so a later Moved phase drags
                        // nothing otherwise.
                        canMove = true;
                    }
                }else//全屏显示
                {
                    if(mode == MODE_HALF_SCREEN)
                    {
                        // After the switch to full-screen mode, the check below no longer returns,
                        // and the start positions are still recorded.
                        if(touch.position.y >= 0.5622189f*Screen.width)
                        {
                            GUIManager.Instance().UpDateUI(GUIDefine.GUIEnum.ePendant,"HideUI");
                            mode = MODE_FULL_SCREEN;
                        }
                    }
                    if(mode == MODE_HALF_SCREEN)
                    {
                        if(touch.position.y < 0.5622189f*Screen.width)
                        {
                            return;
                        }
                    }
                    
                }
                // Start positions are stored so that LateUpdate's deltas are measured from here;
                // the local z is not kept, since LateUpdate writes 7.
                old_x = touch.position.x;
                old_y = touch.position.y;
                old_local_x = this.transform.localPosition.x;
                old_local_y = this.transform.localPosition.y;
            }
            else if (touch.phase == TouchPhase.Moved && canMove)
            {
                new_x = touch.position.x;
                // In half-screen mode, a move into the lower band returns after new_x is updated
                // but before new_y is, so y keeps its last value.
                if (mode == MODE_HALF_SCREEN)
                {
                    if (touch.position.y < 0.5622189f * Screen.width)
                    {
                        return;
                    }
                }
                new_y = touch.position.y;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                canMove = false;
            }
 
           

        }
        else if (Input.touchCount == 2)
        {
            Touch touch1 = Input.GetTouch(0);
            Touch touch2 = Input.GetTouch(1);
            if (touch1.phase == TouchPhase.Began || touch2.phase == TouchPhase.Began)
            {
                // Pixel distance between the fingers; whenever either finger begins, the baseline
                // is set again.
                old_distance = (float)System.Math.Sqrt((touch1.position.x - touch2.position.x) * (touch1.position.x - touch2.position.x) 
                    + (touch1.position.y - touch2.position.y) * (touch1.position.y - touch2.position.y));
            }
            else if (touch1.phase == TouchPhase.Moved && touch2.phase == TouchPhase.Moved)
            {
                // Only updated while both fingers move; if one rests, new_distance keeps its
                // earlier value.
                new_distance = (float)System.Math.Sqrt((touch1.position.x - touch2.position.x) * (touch1.position.x - touch2.position.x)
                    + (touch1.position.y - touch2.position.y) * (touch1.position.y - touch2.position.y));
            }
            else if(touch1.phase == TouchPhase.Ended || touch2.phase == TouchPhase.Ended)
            {
                // Zeroing both makes LateUpdate skip scaling until a new baseline exists.
                old_distance = 0;
                new_distance = 0;
            }
        }
    }

    void LateUpdate()
    {
        //一个手指
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved && canMove)
            {
                // Pixel deltas are scaled to local units: a full-width swipe moves aspect × 8
                // units; the y term also multiplies by 16/9.
                float dX = aspect * (new_x - old_x) / Screen.width * 8;
                // On 1080×1920, a 108 px x move gives 0.5625×0.1×8 = 0.45 units, and a 192 px y
                // move gives 0.5625×0.1×8×16/9 = 0.8 units.
                float dY = aspect * (new_y - old_y) / Screen.height * 8 * 16 / 9;
                old_local_x += dX;
                old_local_y += dY;
                this.transform.localPosition = new Vector3(old_local_x, old_local_y, 7);
                // The start point advances each frame, so each delta covers only the last step.
                old_x = new_x;
                old_y = new_y;
            }
        }
        //两个手指
        if (Input.touchCount == 2)
        {
            // This also prevents dividing by a zero baseline.
            if (old_distance == 0 || new_distance == 0)
            {
                return;
            }
            // Distance 300 after 200 gives a factor of 1.5 for this frame.
            float scale = new_distance / old_distance;
            CDebug.LOG("Scale is: " + scale);
            CDebug.LOG("new_distance is: " + new_distance + ",old_distance is: " + old_distance);

            // Only x and y are scaled; z keeps its value.
            this.transform.localScale = new Vector3(this.transform.localScale.x*scale, this.transform.localScale.y*scale, this.transform.localScale.z);
            // With the baseline moved forward, the ratios multiply per frame: 200→250→300 gives
            // 1.25 × 1.2 = 1.5 in total.
            old_distance = new_distance;
        }
    }

    public void SetMode(int _mode)
    {
        // Not checked; only MODE_HALF_SCREEN is tested anywhere, so any other value acts as
        // full-screen mode.
        mode = _mode;
    }
}
