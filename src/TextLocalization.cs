/*
 * On Start, replaces a UILabel's text with its localized string and adds itself to
 * mainMenuController.Instance.localChange. The key is Text, or the label's own text if Text is
 * empty.
 */
using UnityEngine;

public class TextLocalization : MonoBehaviour
{
    public string Text;
    UILabel label;
    void Awake()
    {
    }


    // Use this for initialization
    void Start()
    {
        label = GetComponent<UILabel>();
        // label has to be fetched first, because ResetLanguage reads it.
        ResetLanguage();
        mainMenuController.Instance.localChange.Add(this);
    }

    public void ResetLanguage()
    {
        if (Text == string.Empty)
        {
            Text = label.text;
        }
        label.text = LocalizationUI.Request(Text);
        // An empty lookup result is replaced with a fixed marker text.
        if (label.text == string.Empty)
        {
            label.text = "not config";
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
