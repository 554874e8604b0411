/*
 * Button handler that loads the L1Kick scene when clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveToL1 : MonoBehaviour
{
    
    public void OnClick()
    {
        SceneManager.LoadScene("L1Kick");
    }
}
