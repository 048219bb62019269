using UnityEngine;

//How to do contacts: 
//http://docs.unity3d.com/ScriptReference/Collider2D.GetContacts.html
//https://forum.unity3d.com/threads/getcontacts-in-2d.400961/#post-2614573
//We move the bike, so it's safe enough to just set the bike dead based on contact points here. 
public class ObstacleScript : MonoBehaviour {

    /// <summary>
    /// At most 64 touching colliders are read per frame. Any beyond that are ignored.
    /// </summary>
    private static int MAX_CONTACT_POINTS = 64;
    private Collider2D[] contactArray;

	// Use this for initialization
	void Start () {
        contactArray = new Collider2D[MAX_CONTACT_POINTS];
        for (int t_cnt = 0; t_cnt < MAX_CONTACT_POINTS; t_cnt++) {
            contactArray[t_cnt] = new Collider2D();
        }
    }
	
	// Update is called once per frame
	void LateUpdate () {
        // GetContacts fills the existing array, so it does not allocate every frame. The count it
        // returns says how many entries are valid.
        int t_numContacts = GetComponent<Collider2D>().GetContacts(contactArray);
        
        if (t_numContacts > 0)
        {
            for (int t_cnt = 0; t_cnt < t_numContacts; t_cnt++)
            {
                if (t_cnt < contactArray.Length && 
                    contactArray[t_cnt] != null)
                {
                    if (contactArray[t_cnt].sharedMaterial != null)
                    {
                        // This uses the same material test as the creatures: friction 1 and
                        // bounciness 0 marks the bike's colliders.
                        if (contactArray[t_cnt].sharedMaterial.friction == 1f && contactArray[t_cnt].sharedMaterial.bounciness == 0f)
                        {
                            BikeMaster.Instance.notifyShouldBeExploding();
                        }
                    }
                }


            }
        }
	}
}
