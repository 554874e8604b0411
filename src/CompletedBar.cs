using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows ScoreManager.result as a whole percentage.
/// </summary>
public class CompletedBar : MonoBehaviour
{
    public static Text completed;
    int score;
    float temp;
    // Start is called before the first frame update
    void Start()
    {
        temp = ScoreManager.result;
        completed = GetComponent<Text>();

    }

    // Update is called once per frame
    void Update()
    {
        // Converting to int drops the fraction, so 0.456 shows as 45%.
        temp = ScoreManager.result * 100;
        score = (int)temp;
        completed.text = score + "%";
    }
}
