using UnityEngine;

public class PlayerInput : MonoBehaviour
{

    // Update is called once per frame
    private void Update()
    {
        // Plays a test beep on space, apart from any game action.
        if (Input.GetKeyDown("space"))
        {
            SoundManager.instance.Play("beep");
        }
    }
}
