/*
 * Opens and closes a sidebar through an Animator. This button and bg's button both call
 * OnClickSiderbarBtn, which flips isClick and sets the "Play" and "PlayBack" bools to opposite
 * values.
 */
using UnityEngine;
using UnityEngine.UI;

public class SiderbarBtn : MonoBehaviour {
	public static SiderbarBtn _instance;
	public GameObject bg;
	private Animator anim;
	private bool isClick=false;
	void Awake () {
		_instance = this;
		GetComponent<Button> ().onClick.AddListener (() => {
			OnClickSiderbarBtn();
		});
	}

	void Start () {
		if(bg!=null){
			// anim is only assigned when bg is set. Without it, OnClickSiderbarBtn throws on the
			// first click.
			anim =bg.GetComponent<Animator>();
			bg.GetComponent<Button>().onClick.AddListener (() => {
				OnClickSiderbarBtn();
			});
		}
	}

	void Update () {
		
	}

	public void OnClickSiderbarBtn () {
		isClick = !isClick;
		if (isClick) {
			anim.SetBool("Play",true);
			anim.SetBool("PlayBack",false);

		} else {
			anim.SetBool("Play",false);
			anim.SetBool("PlayBack",true);
		}
	}
}
