/*
 * In Awake, marks its GameObject to survive scene loads and records itself in m_gameControl.
 */
using UnityEngine;

public class GameControl : MonoBehaviour {

  private GameControl m_gameControl;

	private void Awake () {
    if (m_gameControl == null)
    {
      DontDestroyOnLoad(gameObject);
      m_gameControl = this;
    }
    else if (m_gameControl != this)
    {
      Destroy(gameObject);
    }
	}
}
