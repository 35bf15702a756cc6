/*
 * After a one-second delay, asks Unlockables whether identifier is unlocked. If it is, the child
 * named "Padlock Over" is hidden and the attached Button becomes clickable; otherwise the padlock
 * shows and the button is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockedItem : MonoBehaviour
{
    public string identifier;

    private Transform padLockImg;

    void Start()
    {
        padLockImg = transform.FindChild("Padlock Over");
        Invoke("checkStatus", 1);
    }

    public void checkStatus()
    {
        if (Unlockables.Instance.checkLockStatus(identifier))
        {
            padLockImg.gameObject.SetActive(false);
            GetComponent<Button>().interactable = true;
        }
        else
        {
            padLockImg.gameObject.SetActive(true);
            GetComponent<Button>().interactable = false;
        }
    }
}
