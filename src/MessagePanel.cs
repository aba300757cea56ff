/*
 * Static helpers that spawn pooled on-screen messages as children of this panel. Awake stores the
 * panel transform and a fixed position in static fields, so an instance must have run Awake before
 * any helper is called. Each helper picks a prefab type and a placement, then passes the text and
 * colour to the message component.
 */
using UnityEngine;

public class MessagePanel : MonoBehaviour
{
	#region ParentArranged

	static Transform thisTran;

	static Vector3 ScreenCenter;

	#endregion

	void Awake()
	{
		thisTran = transform;
		// Computed once: x is the width halved with integer division and y is the height divided
		// by 1.4. For example, 1080 by 1920 gives (540, 1371.4). A later resolution change is not
		// picked up.
		ScreenCenter = new Vector3(Screen.width / 2, Screen.height / 1.4f, 0);
	}

	public static void ShowScreenMessage(string message, Color col)
	{
		GameObject tempGO = MasterPool.Get(GlobalVars.PrefabTypes.ScreenMessage, thisTran);
		RectTransform tempTran = tempGO.GetComponent<RectTransform>();
		tempTran.localPosition = Vector3.zero;
		tempGO.GetComponent<UIMessage>().SetMessage(message, col);
	}

	public static void ShowMessage(string message, Color col)
	{
		GameObject tempGO = MasterPool.Get(GlobalVars.PrefabTypes.UIMessage, thisTran);
		RectTransform tempTran = tempGO.GetComponent<RectTransform>();
		// Unlike the other two helpers, this sets the world position rather than the local
		// position, placing the message at the stored screen point instead of the panel origin.
		tempTran.position = ScreenCenter;
		tempGO.GetComponent<UIMessage>().SetMessage(message, col);
	}

	public static void ShowCashMessage(string message, Color col)
	{
		// The cash sound plays before the message is spawned.
		SFXManager.PlaySFXFor(GlobalVars.SFXtype.Cash);
		GameObject tempGO = MasterPool.Get(GlobalVars.PrefabTypes.CashMessage, thisTran);
		RectTransform tempTran = tempGO.GetComponent<RectTransform>();
		tempTran.localPosition = Vector3.zero;
		tempGO.GetComponent<CashMessage>().SetMessage(message, col);
	}
}
