/*
 * Gives a GameObject one click-forwarding component on demand. Get returns the existing listener
 * or adds one. A pointer click then calls the assigned OnClick delegate and passes it the clicked
 * object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerListener : EventTrigger
{
    //用于点击的回调委托
    public delegate void OnEvent( GameObject go );
    public OnEvent OnClick = null;


    //用于为目标添加该脚本并绑定回调事件的方法
    public static EventTriggerListener Get( GameObject go )
    {
        //先获取该组件，如果不存在则添加
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        // Reusing the existing component keeps one listener per object, so a later assignment to
        // OnClick replaces the earlier handler instead of stacking.
        if ( null == listener )
            listener = go.AddComponent<EventTriggerListener>();

        return listener;

    }



    //virtual : Unity3D脚本中带有这个系统自动提供的空函数
    public override void OnPointerClick( PointerEventData eventData )
    {
        //如果点击回调不为空,则回调函数并且传参，参数为此对象
        if ( null != OnClick )
            OnClick( this.gameObject );
    }

}
