/*
 * Event arguments carrying a single integer ball result.
 */
using UnityEngine;
using System;

public class ElsalixEroulleteBallResultArgs : EventArgs {
	public int ballresult;

}
