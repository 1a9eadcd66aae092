/*
 * Shows a start-of-level countdown. A single tap steps through Labels one second apart until label
 * 5, then unpauses LevelLogic and hides itself; a double tap unpauses at once.
 */
using UnityEngine;
using System.Collections;

public class StartLevelClick : MonoBehaviour {

	public UIEventListener FirstClick;

	public GameObject[] Labels;

	public GameObject Crosshair;

	public int currLabel;

	public TweenAlpha tweener;
	public bool isClick;
	public GameObject tutorial;
	// Use this for initialization
	void Start () {
		FirstClick.onClick += new UIEventListener.VoidDelegate(FirstClickTap);
		FirstClick.onDoubleClick += new UIEventListener.VoidDelegate(FirstDoubleClickTap);
	}

	void FirstDoubleClickTap(GameObject go)
	{
		LevelLogic.Instance.isPause = false;
	
		gameObject.SetActive(false);
		foreach(GameObject lab in Labels)
		{
			lab.SetActive(false);
		}
	}

	void FirstClickTap(GameObject go)
	{
		if(!isClick)
		{	Labels[currLabel].SetActive(false);
			currLabel ++;
			Labels[currLabel].SetActive(true);		
			// Starting from currLabel 0, the tap shows label 1 and the coroutine then shows 2, 3,
			// 4 and 5 a second apart, so Labels needs at least six entries.
			StartCoroutine("StartCor");
			// isClick stops later taps from starting a second countdown.
			isClick = true;
			Crosshair.SetActive(true);
			if(PlayerInfo.Instance.CurrLevel == 999)
			{
				tutorial.SetActive(false);
			}
		}
	}

	IEnumerator StartCor()
	{
		currLabel++;
		yield return new WaitForSeconds(1f);	
		Labels[currLabel -1].SetActive(false);
		Labels[currLabel].SetActive(true);
	
		if(currLabel == 5)
		{
			LevelLogic.Instance.isPause = false;
		
			gameObject.SetActive(false);
			foreach(GameObject lab in Labels)
			{
				lab.SetActive(false);
			}
		}
		else
		{
		   StartCoroutine("StartCor");
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
