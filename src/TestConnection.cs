/*
 * Checks network reachability in a coroutine by pinging a fixed host. Each attempt waits up to 10
 * seconds for the ping to finish. Three timed-out attempts mark the connection as lost, set a
 * server error and call Client.clientObj.ConnectionFailed. A successful ping restarts the check
 * after 3 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;

public class TestConnection : MonoBehaviour
{
	private string status;
	private const float timeout = 10f;
	private float startTime;
	private int count;
    void Start(){
		status = "Undefined";
    }
    IEnumerator PingConnection(){
		startTime = Time.timeSinceLevelLoad;
		Ping ping = new Ping( "203.0.113.7" );
		count = 0;
		while ( count<3 ){
			status = "Pinging 203.0.113.7";
			if( ping.isDone ){
				status = "Network available.";
				break;
			}
			else if( Time.timeSinceLevelLoad - startTime > timeout ){
				status = "No network.";
				yield return new WaitForEndOfFrame ();
				startTime = Time.timeSinceLevelLoad;
				ping = new Ping ("203.0.113.7");
				count++;
			}
			yield return new WaitForEndOfFrame ();
		}
		if (count == 3) {
			status = "Disconnected";
			Globals.Server_Error = "Check internet connection";
			Client.clientObj.ConnectionFailed ();
		} else {
			yield return new WaitForSeconds (3f);
			StartCoroutine (PingConnection ());
		}
	}
}
