/*
 * Destroys any object whose 2D collider enters this object's trigger.
 */
using UnityEngine;

public class EndOfWorld : MonoBehaviour 
{
	void OnTriggerEnter2D(Collider2D col)
    {
        Destroy(col.gameObject);
    }
}
