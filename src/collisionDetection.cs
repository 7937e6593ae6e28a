/*
 * Shrinks this object while a Blade trigger stays inside it, moving and turning the erase
 * particles to the blade and marking erasing, disc presence and safe time in PlayerController; a
 * Blade leaving ends erasing.
 */
using UnityEngine;

public class collisionDetection : MonoBehaviour
{
    void OnEnable()
    {
    }
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Blade"))
        {
          

            // Particles take a yaw of 90 degrees for a blade at positive world x, and -90
            // otherwise.
            if (other.transform.position.x > 0)
            {
                PlayerController.instance.eraseParticles.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
            }
            else
            {
                PlayerController.instance.eraseParticles.transform.localEulerAngles = new Vector3(0f, -90f, 0f);
            }

            PlayerController.instance.eraseParticles.transform.position = other.transform.position;
            PlayerController.erase = true;
            PlayerController.thereIsADisc = true;
            PlayerController.timeWithoutDisc = 0;
            // Shrinking and score popups stop once x scale is 0.01 or less, while the flags and
            // timers above keep being reset.
            if (this.transform.localScale.x > 0.01f)
            {

                this.transform.localScale -= PlayerController.instance.deformationVector * PlayerController.instance.power * Time.deltaTime;

                // A score popup appears at the blade once pointTimeTimer reaches pointTime, then
                // that timer restarts from 0.
                if (PlayerController.pointTimeTimer >= PlayerController.instance.pointTime)
                {
                    PlayerController.pointTimeTimer = 0;
                    UIManager.instance.InstantiateScorePopup(other.transform.position);
                }
            }
            PlayerController.safeTimeTimer = 0f;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Blade"))
        {
            Debug.Log("Blade Exit");
            PlayerController.erase = false;
        }
    }
}
