/*
 * Scroll-view item that adds copies of prefab under parent. icll increments a counter and passes
 * it to onUpdateItem, which ignores the index and instantiates one copy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Velvero {
	public class temp : UIBehaviour, IDynamicScrollViewItem
	{

		public GameObject prefab;
		public GameObject parent;
		int i;
		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
		
		}

		public void icll()
		{
			i++;
			onUpdateItem (i);
		}

		public void onUpdateItem (int item)
		{
			GameObject ig = Instantiate (prefab) as GameObject;
			ig.transform.SetParent (parent.transform, false);

			
		}
	}
}
