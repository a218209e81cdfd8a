/*
 * Detects taps on this object and plays its animation, reporting back through the onclick and
 * onfinish delegates. Awake caches a child AudioSource and the main camera, and OnEnable restarts
 * that music at full volume. Update tells a short tap from a long press. PlayModel starts either
 * an Animator or the legacy Animation clip "Take 001" and schedules checkTime after the clip's
 * length. checkTime disables the Animator and reports success. isPlaying blocks a second PlayModel
 * until then.
 */
using UnityEngine;

public class RedPacketListener : MonoBehaviour {
    public delegate void onFinish(bool result);

    public delegate void onClick();

    private Camera m_Camera;
    private RaycastHit castHit;
    private float time;
    private bool needTime;

    //模型上的动画是否正在播放，以及红包是否被点击
    private bool isPlaying;
    public bool isClicked;
    public bool isSecret;

    public onFinish onfinish;
    public onClick onclick;

    //红包中的音乐
    private AudioSource music;

    void Awake()
    {
        // GetComponentInChildren also searches this object itself; if nothing is found, music
        // stays null and OnEnable skips playback.
        music = this.transform.GetComponentInChildren<AudioSource>();
        m_Camera = Camera.main;
    }

    void OnEnable()
    {
        Debug.Log("enabled, music isNull"+(null==music).ToString());
        if (null != music)
        {
            Debug.Log("Play music!");
            music.volume = 1;
            music.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        //定位点击事件，如果按下的时间过长，则认为是拖拽操作，不做处理；如果时间较短，则认为是点击操作，调用onClick委托的方法
        if(Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if(touch.phase == TouchPhase.Began)
            {
                Ray ray = m_Camera.ScreenPointToRay(Input.GetTouch(0).position);
                // The ray reaches 100 units; only a hit on this object's own collider arms
                // needTime, so a touch starting elsewhere never counts as a click.
                if (Physics.Raycast(ray, out castHit, 100))
                {
                    if(castHit.collider.gameObject == this.gameObject)
                    {
                        needTime = true;
                    }
                }
            } else if((touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) && needTime)
            {
                // Time is added while the finger moves or rests, so a long press passes the 0.3 s
                // limit.
                time += Time.deltaTime;
            } else if(touch.phase == TouchPhase.Ended)
            {
                if(time <= 0.3f && needTime && (null != onclick) && (!isClicked)){
                    // A tap only counts if the touch began on this object, lasted at most 0.3 s of
                    // frames and the packet is not yet clicked.
                    onclick();
                }
                // Reset on every Ended, whether a tap fired or not, so the next touch starts
                // timing from zero.
                time = 0;
                needTime = false;
            }
        }
    }

    public void PlayModel()
    {
        if (isPlaying)
        {
            return;
        }
        Animator animator = this.gameObject.GetComponent<Animator>();
        if(null == animator)
        {
            Animation animation = this.gameObject.GetComponent<Animation>();
            if(null == animation)
            {
                // onfinish is invoked without a null check here and in checkTime, so it must be
                // assigned before PlayModel; isPlaying stays false, so a later call tries again.
                onfinish(false);
            }
            else
            {
                if(!animation.enabled)
                {
                    animation.enabled = true;
                }
                animation.Play();
                isPlaying = true;
                // Invoke calls checkTime by name once, after the clip's length in seconds.
                Invoke("checkTime", animation.GetClip("Take 001").length);
            }
        }
        else
        {
            animator.enabled = true;
            isPlaying = true;
            // Length of the current state on layer 0, read in the same call that enables the
            // Animator.
            Invoke("checkTime", animator.GetCurrentAnimatorStateInfo(0).length);
        }
    }

    void checkTime()
    {
        if(null != this.gameObject.GetComponent<Animator>())
        {
            // Only the Animator is switched off; a legacy Animation component is left enabled.
            this.gameObject.GetComponent<Animator>().enabled = false;
        }
        onfinish(true);
        // isPlaying is cleared after onfinish, so a PlayModel call made inside onfinish returns
        // early.
        isPlaying = false;
    }
}
