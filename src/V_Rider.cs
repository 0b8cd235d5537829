/*
 * Stores the rider's E_Rider state and fires the Animator trigger with the same name as that enum
 * value.
 */
using UnityEngine;




[RequireComponent(typeof(Animator))]
public class V_Rider : MonoBehaviour {

	[Header("This GameObject")]
    [SerializeField] internal Animator m_Animator;
	[SerializeField] private E_Rider m_eRider;

    //--------------------------------------

    public void SetAnimation (E_Rider pE_Rider){

		m_eRider 			= pE_Rider;
		m_Animator.SetTrigger (pE_Rider.ToString());
    }

}
