/*
 * Destroys its GameObject after 200 Update calls, so its lifetime is counted in frames rather than
 * seconds.
 */
using UnityEngine;

public class enemyBody : MonoBehaviour
{
	private int life = 200;

	void Start()
	{
	}

    private void Update()
    {
        if(--life <= 0)
        {
            Destroy(gameObject);
        }
    }
}
