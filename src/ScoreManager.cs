using UnityEngine;
using TMPro;

public class ScoreManager : MonoBehaviour
{
    public TextMeshProUGUI scoreText;
    private int score;
    // Start is called before the first frame update
    void Start()
    {
        scoreText.text = "Score: 0";
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Adds value, where a negative value subtracts, and refreshes the text.
    /// </summary>
    public void UpdateScore(int value)
    {
        score += value;
        scoreText.text = "Score: " + score.ToString();
    }
}
