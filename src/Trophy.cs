/*
 * Trophy pickup that stops the game, then hands the player a random gear. The trigger starts a
 * coroutine that saves GameManager's speed, sets it to zero and plays the effect, then after the
 * wait ends the pickup and restores the saved speed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 

public class Trophy : MoveableObject
{

    public GameObject pickupPrefab;
    public AudioClip pickupClip;

    private Animator anim;

    public float animationTime = 2f;
    

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            StartCoroutine(PickupTrophy(col.GetComponent<Player>()));
        }
    }

    IEnumerator PickupTrophy(Player player)
    {
        collider2D.enabled = false;
        anim.SetBool("Destroy", true);

        GameManager gm = FindObjectOfType<GameManager>();


        float currentSpeed = gm.GameSpeed;
        gm.GameSpeed = 0;
        player.PickUpStart();
        GameObject effect = (GameObject)Instantiate(pickupPrefab, player.transform.position, Quaternion.identity);
        AudioSource.PlayClipAtPoint(pickupClip, Vector3.zero);

        // WaitForSeconds counts scaled time, so multiplying by timeScale keeps the real wait near
        // animationTime; at timeScale 0.5 it waits 1 scaled second, which is 2 real seconds.
        yield return new WaitForSeconds(animationTime * Time.timeScale);

        // Integer Random.Range excludes its upper bound, so the cast value is 1 or 2.
        player.PickUpEnd((Extra_Gears)Random.Range(1,3));

        Destroy(effect);
        gm.GameSpeed = currentSpeed;
        

        yield return new WaitForSeconds(0.1f);
    }



}
