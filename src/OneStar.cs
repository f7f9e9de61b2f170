/*
 * Shows one star in normal, silver or gold style. setStarType hides the four overlay objects, then
 * shows the first or second overlay of the chosen colour according to value. Awake applies the
 * type and value set in the inspector.
 */
using UnityEngine;

public class OneStar : MonoBehaviour {

		public static int TYPE_NORMAL;
		public static int TYPE_SILVER = 1;
		public static int TYPE_Gold = 2;
	
		[SerializeField]
		private GameObject starNormal;
		[SerializeField]
		private GameObject starW1;
		[SerializeField]
		private GameObject starW2;

		[SerializeField]
		private GameObject starG1;
		[SerializeField]
		private GameObject starG2;

		[SerializeField]
		private int typeCurrent = TYPE_NORMAL;

		[SerializeField]
		private int _value = 1;

		// Use this for initialization
		void Awake(){
			setStarType(typeCurrent,_value);
		}


		public void setStarType(int type,int value = 1){

			starW1.gameObject.SetActive(false);
			starW2.gameObject.SetActive(false);
			starG1.gameObject.SetActive(false);
			starG2.gameObject.SetActive(false);

			// Normal type, or a value other than 1 or 2, leaves every overlay hidden; starNormal
			// itself is never toggled here.
			if(type == TYPE_NORMAL){
				return;
			}else if(type == TYPE_SILVER){
				if(value == 1){starW1.gameObject.SetActive(true);}else 
					if(value == 2){starW2.gameObject.SetActive(true);}
				return;
			}else if(type == TYPE_Gold){
				if(value == 1){starG1.gameObject.SetActive(true);}else 
					if(value == 2){starG2.gameObject.SetActive(true);}
				return;
			}
		}
}
