/*
 * Holds at most one power-up, because spawning is skipped while the container has any child.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class PowerUpContainer : MonoBehaviour
{
    #region PUBLIC_FUNCTIONS
    public void SpawnPowerUp()
    {
        if (transform.childCount < 1)
        {
            // A random world position with x in [-7, 7] and y in [-1.9, 4.5], parented here so
            // that RemovePowerUps finds it.
            Instantiate(AssetController.Instance.PowerUpPrefab, new Vector3(Random.Range(-7f, 7f), Random.Range(-1.9f, 4.5f)), Quaternion.identity, transform);
            return;
        }
    }

    public void RemovePowerUps()
    {
        if (transform.childCount > 0)
        {
            // Destroy is deferred to the end of the frame, so a spawn later in the same frame
            // still sees the old child and does nothing.
            for (int i = transform.childCount - 1; i >= 0; i--)
                Destroy(transform.GetChild(i).gameObject);
        }
    }

    #endregion // PUBLIC_FUNCTIONS
}
