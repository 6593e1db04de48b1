/*
 * Completes the shop quest task the first time the player enters the trigger. It then moves the
 * player off the bike to the respawn point and shows the bike HUD. Finally it points the main
 * camera's SmoothFollow at the player's follow point with closer distance and height.
 */
using UnityEngine;

public class Level14_GoToShop : MonoBehaviour
{
    public Transform playerBike;
    public GameObject dumyBike;
    public Transform playerRespawnPos;

    Transform player;
    SmoothFollow smoothFollow;
    bool callOnce = true;
    
    void Start()
    {
        
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && callOnce)
        {
            callOnce = false;

            FindObjectOfType<QuestSystem>().TaskComplete(true);
            transform.GetChild(0).gameObject.SetActive(false);
            playerBike.GetComponent<BicycleLevel>().hud.SetActive(true);

            player = playerBike.GetComponent<BicycleLevel>().player.transform;
            // The player is unparented first, so the position and rotation set next are world
            // values, not relative to the bike.
            player.parent = null;
            player.position = playerRespawnPos.position;
            player.rotation = playerRespawnPos.rotation;
            player.gameObject.SetActive(true);

            // This needs a MainCamera-tagged object with both SmoothFollow and Camera components.
            smoothFollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>();
            smoothFollow.GetComponent<Camera>().fieldOfView = 40;
            smoothFollow.target = player.GetComponent<PlayerController>().CamFollow;
            smoothFollow.LerpDistance = 3.50f;
            smoothFollow.TargetDistance = 3.50f;
            smoothFollow.height = 0.6f;
            
        }
    }
}
