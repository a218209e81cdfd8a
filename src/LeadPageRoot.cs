/*
 * Runs a three-page intro screen whose pages slide between left, center and right anchor points
 * when the user swipes sideways. Each frame, Update first records in the static clickName which
 * page sits at the center anchor. It then advances whichever slide flag is set, and only after
 * that reads touch input. An accepted swipe sets lockSwitch plus one slide flag, and the lock
 * stays on until that slide ends, so swipes made mid-slide are dropped. Swiping left on the last
 * page or right on the first page only logs a message and releases the lock.
 */
using UnityEngine;
using CFramework;

/// <summary>
/// 介绍界面
/// </summary>
public class LeadPageRoot : MonoBehaviour
{
    //页面移动的速度
    public float speed=1f;
    //要移动的物体
    public GameObject leadPage1;
    /// <summary>
    /// Pages are matched by name through clickName, so the three page objects need distinct names
    /// for swipes to be routed to the right page.
    /// </summary>
    public GameObject leadPage2;
    public GameObject leadPage3;
    //定义的三个点
    public Transform swapCenter;
    public Transform swapRight;
    public Transform swapLeft;

    //手指的方向检测
    FingerDirection fingerDirEnum;

    /// <summary>
    /// Local positions of the anchors, cached once in Start; moving the anchor transforms later
    /// does not change where pages slide to.
    /// </summary>
    Vector3 swapCenterVec;
    Vector3 swapRightVec;
    Vector3 swapLeftVec;



    /// <summary>
    /// Public and static, so other classes can read it. It keeps its last value while no page is
    /// within 1 unit of the center, and stays null until a page is first found there.
    /// </summary>
    public static string clickName;


    /// <summary>
    /// Each flag starts a slide that moves two pages at once, and Update clears it when that slide
    /// ends.
    /// </summary>
    bool page1ToLeft;
    bool page2ToLeft;
    bool page3Stays;
    bool page1Stays;
    bool page2ToRight;
    bool page3ToRight;
    /// <summary>
    /// True from the frame a swipe is accepted until its slide flag is cleared; while true, touches
    /// are still read but not acted on.
    /// </summary>
    bool lockSwitch;



    void Awake()
    {
    }

    void Start()
    {
        // Distances are later measured between the local positions of different objects, so pages
        // and anchors only line up correctly when they share one parent space.
        swapCenterVec = swapCenter.transform.localPosition;
        swapRightVec = swapRight.transform.localPosition;
        swapLeftVec = swapLeft.transform.localPosition;
    }

    void Update()
    {
        //用于检测页面停止移动时点击的是那个页面
        if (Vector3.Distance(leadPage1.transform.localPosition, swapCenterVec) < 1f)
        {
            // The three checks run in order, so if two pages were both within 1 unit of the
            // center, the later check's page wins.
            clickName = leadPage1.name;
        }
        if (Vector3.Distance(leadPage2.transform.localPosition, swapCenterVec) < 1f)
        {
            clickName = leadPage2.name;
        }
        if (Vector3.Distance(leadPage3.transform.localPosition, swapCenterVec) < 1f)
        {
            clickName = leadPage3.name;
        }


        //1到左边
        if (page1ToLeft)
        {
            CDebug.LOG("temp1 真");
            // Lerp with t = Time.deltaTime * speed moves a page a fixed fraction of its remaining
            // gap each frame, which eases out near the target. At speed 1 and 60 fps that is about
            // 1/60 of the gap per frame, and once t reaches 1 Unity clamps it so the page lands in
            // one frame.
            leadPage1.transform.localPosition = Vector3.Lerp(leadPage1.transform.localPosition, swapLeftVec, Time.deltaTime * speed);
            leadPage2.transform.localPosition = Vector3.Lerp(leadPage2.transform.localPosition, swapCenterVec, Time.deltaTime * speed);
            // The slide ends as soon as either page comes within 5 units of its target. That page
            // is snapped exactly onto its anchor, which also puts it inside the 1-unit center test
            // above.
            if (Vector3.Distance(leadPage1.transform.localPosition, swapLeftVec) < 5)
            {
                page1ToLeft = false;
                //左滑开锁
                lockSwitch = false;
               leadPage1.transform.localPosition = swapLeftVec;
            }
            // If only one of the two pages passed its check when the flag cleared, the other keeps
            // the position the last Lerp gave it.
            if (Vector3.Distance(leadPage2.transform.localPosition, swapCenterVec) < 5)
            {
                page1ToLeft = false;
                //左滑开锁
                lockSwitch = false;
                leadPage2.transform.localPosition = swapCenterVec;
            }
        }

        //2到左边
        if (page2ToLeft)
        {
            CDebug.LOG("temp2 真");
            leadPage2.transform.localPosition = Vector3.Lerp(leadPage2.transform.localPosition, swapLeftVec, Time.deltaTime * speed);
            leadPage3.transform.localPosition = Vector3.Lerp(leadPage3.transform.localPosition, swapCenterVec, Time.deltaTime * speed);
            if (Vector3.Distance(leadPage2.transform.localPosition, swapLeftVec) < 5)
            {
                page2ToLeft = false;
                //左滑开锁
                lockSwitch = false;
                leadPage2.transform.localPosition = swapLeftVec;

            }
            if (Vector3.Distance(leadPage3.transform.localPosition, swapCenterVec) < 5)
            {
                page2ToLeft = false;
                //左滑开锁
                lockSwitch = false;
                leadPage3.transform.localPosition = swapCenterVec;

            }
        }

        //3不变
        if (page3Stays)
        {
            // Nothing moves for the last page; the lock is simply released on the frame after the
            // swipe.
            CDebug.LOG("第三个不能往左了");
            //左滑开锁
            lockSwitch = false;
            page3Stays = false;
        }


        //1不变
        if (page1Stays)
        {
            CDebug.LOG("第一个不能往右了");
            //右滑开锁
            lockSwitch = false;
            page1Stays = false;
        }
        //2到右边
        if (page2ToRight)
        {
            CDebug.LOG("temp5 真");
            // A right swipe on page 2 brings page 1 back to the center and sends page 2 to the
            // right anchor.
            leadPage1.transform.localPosition = Vector3.Lerp(leadPage1.transform.localPosition, swapCenterVec, Time.deltaTime * speed);
            leadPage2.transform.localPosition = Vector3.Lerp(leadPage2.transform.localPosition, swapRightVec, Time.deltaTime * speed);
            if (Vector3.Distance(leadPage1.transform.localPosition, swapCenterVec) < 5)
            {
                page2ToRight = false;
                //右滑开锁
                lockSwitch = false;
                leadPage1.transform.localPosition = swapCenterVec;

            }
            if (Vector3.Distance(leadPage2.transform.localPosition, swapRightVec) < 5)
            {
                page2ToRight = false;
                //右滑开锁
                lockSwitch = false;
                leadPage2.transform.localPosition = swapRightVec;
            }
        }

        //3到右边
        if (page3ToRight)
        {
            CDebug.LOG("temp6真");
            leadPage2.transform.localPosition = Vector3.Lerp(leadPage2.transform.localPosition, swapCenterVec, Time.deltaTime * speed);
            leadPage3.transform.localPosition = Vector3.Lerp(leadPage3.transform.localPosition, swapRightVec, Time.deltaTime * speed);
            if (Vector3.Distance(leadPage2.transform.localPosition, swapCenterVec) < 5)
            {
                page3ToRight = false;
                //右滑开锁
                lockSwitch = false;
                leadPage2.transform.localPosition = swapCenterVec;
            }
            if (Vector3.Distance(leadPage3.transform.localPosition, swapRightVec) < 5)
            {
                page3ToRight = false;
                //右滑开锁
                lockSwitch = false;
                leadPage3.transform.localPosition = swapRightVec;

            }
        }


        //如果没有手指触碰
        if (Input.touchCount == 0)
        {
            // Returning here only skips input handling, because this frame's slide steps above
            // have already run.
            return;
        }

        //检测左右滑
        fingerDirEnum = GestureEventScript.JudgeFinger();


        //如果上锁了不看输入
        if (lockSwitch)
        {
            // The gesture is computed even while locked, but it is thrown away until the current
            // slide clears lockSwitch.
            return;
        }

        switch (fingerDirEnum)
        {
            case FingerDirection.Left:
                {
                    //获取是哪个页面发生了左滑事件
                    CDebug.LOG(clickName+"pppp");

                    // If no page has ever been centered, clickName is null, no branch matches, and
                    // the swipe is ignored without setting the lock.
                    if (clickName == leadPage1.name)
                    {
                        //平行转换
                        lockSwitch = true;
                        page1ToLeft = true;
                    }
                    else if (clickName == leadPage2.name)
                    {
                        //平行转换
                        lockSwitch = true;
                        page2ToLeft = true;
                    }
                    else if (clickName == leadPage3.name)
                    {
                        lockSwitch = true;
                        page3Stays = true;

                    }

                }
                break;
            case FingerDirection.Right:
                {
                    //获取是哪个页面发生了右滑事件
                    CDebug.LOG(clickName + "pppp");
                    if (clickName == leadPage1.name)
                    {
                        //平行转换
                        lockSwitch = true;
                        // The first page cannot move right, so no slide starts and only the lock
                        // cycle runs.
                        page1Stays = true;
                    }
                    else if (clickName == leadPage2.name)
                    {
                        //平行转换
                        lockSwitch = true;
                        page2ToRight = true;
                    }
                    else if (clickName == leadPage3.name)
                    {
                        lockSwitch = true;
                        page3ToRight = true;

                    }
                }
                break;

            case FingerDirection.Up:
                {

                }
                break;
            case FingerDirection.Down:
                {

                }
                break;
            case FingerDirection.Other:
                {

                }
                break;
            default:
                break;
        }

    }



}
