using UnityEngine;

/// <summary>
/// Singleton holding the question bank. Row a of questionArray holds the question, options A to D,
/// the true answer's text and its description, read from Resources/questions.txt, one line a row:
/// row|question|A|B|C|D|answer|description.
/// </summary>
public class QuestionAndAnswers : MonoBehaviour {
    public static QuestionAndAnswers instance;

    public string[,] questionArray = new string[811, 7];

    void Awake()
    {
        instance = this;
        foreach (string line in Resources.Load<TextAsset>("questions").text.Trim().Split('\n'))
        {
            string[] fields = line.Trim().Split('|');
            int row = int.Parse(fields[0]);
            for (int i = 0; i < 7; i++)
            {
                questionArray[row, i] = fields[i + 1];
            }
        }
    }
}
