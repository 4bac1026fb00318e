/*
 * A coin that flies to the reward counter. Start jitters its spawn point by up to coinRndX and
 * coinRndY. Update eases it toward rewardCoinsDestination, and within distanceOfArrival it adds
 * one coin and destroys itself.
 */
using UnityEngine;

public class TransitionCoin : MonoBehaviour
{
    public float smooth = 0.3f;
    public float distanceOfArrival = 0.1f;

    private Rebriefing rebriefing;

    //-----------------------------------------
    // Monobehaviour's Methods
    //-----------------------------------------
    void Start()
    {
        rebriefing = Collector.GameplayComponent.rebriefing;
        transform.position = transform.position + new Vector3(Random.Range(-rebriefing.coinRndX, rebriefing.coinRndX),
            Random.Range(-rebriefing.coinRndY, rebriefing.coinRndY), 0);
    }

    void Update()
    {
        // The destination is read every frame, so a target that moves is still followed.
        Vector3 destination = rebriefing.rewardCoinsDestination.position;
        transform.position = Workman.chaseSmooth(transform.position, destination, smooth);
        if (Vector3.Distance(transform.position, destination) < distanceOfArrival)
        {
            rebriefing.Add_Coin();
            Destroy(gameObject);
        }
    }
}
