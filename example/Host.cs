// The host's part: loads GameScene, then reads commands from standard input in place of touches (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SingleSceneTemplate;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Starts the game once, then runs each standard-input line as a command until input ends; an
    /// exception from any command, such as "wait" with no number, is printed as an error line and
    /// the loop goes on.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    /// <summary>
    /// Scenes.Register fills SceneManager.builders before the load, and the GameScene name passed
    /// to LoadScene is one of the keys it sets.
    /// </summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(Constants.SceneNameEnum.GameScene.ToString());
        PlayerLoop.Run(PlayerLoop.frameTime);
    }

    /// <summary>
    /// Returns null when no object has the name; when several do, as SoundManager and AdSdkHelper
    /// come from both scene builders, the one added to SceneManager.objects last wins.
    /// </summary>
    public static GameObject Find(string name)
    {
        return SceneManager.objects.LastOrDefault(o => o.name == name);
    }

    public static void Run(string line)
    {
        // Runs of spaces count as one separator, so "click   Play" gives two words; a blank line
        // does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        GameObject obj = words.Length > 1 ? Find(words[1]) : null;
        switch (words[0])
        {
            case "click":
                // A hidden screen's buttons are rejected here: the object must be active in the
                // hierarchy and carry a Button.
                Button button = obj && obj.activeInHierarchy ? obj.GetComponent<Button>() : null;
                if (button) button.onClick.Invoke();
                else Console.WriteLine(words[1] + " is not an active button");
                break;
            case "send":
                // Words after the method name become arguments: one naming an object is passed as
                // that GameObject, any other as a string that SendMessage converts, so "send
                // ZoomSlider OnValueChanged 0.5" delivers the float 0.5.
                if (obj) obj.SendMessage(words[2], words.Skip(3).Select(w => (object)Find(w) ?? w).ToArray());
                else Console.WriteLine("no object " + words[1]);
                break;
            case "wait":
                // Invariant culture makes "0.5" read as a half whatever the machine's locale.
                PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                if (words.Length == 1) ShowScene();
                else if (obj) ShowObject(obj);
                else Console.WriteLine("no object " + words[1]);
                break;
            default:
                Console.WriteLine("commands: click NAME, send NAME METHOD [ARG..], wait SECONDS, show [NAME]");
                break;
        }
    }

    static void ShowScene()
    {
        Console.WriteLine("scene " + SceneManager.loadedScene + ", time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        foreach (GameObject root in SceneManager.objects.Where(o => o.transform.parent == null))
            ShowTree(root.transform, "  ");
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
    }

    static void ShowTree(Transform transform, string indent)
    {
        // An object that is itself inactive is skipped together with its whole subtree.
        if (!transform.gameObject.activeSelf) return;
        Text text = transform.GetComponent<Text>();
        Image image = transform.GetComponent<Image>();
        AudioSource audio = transform.GetComponent<AudioSource>();
        // Lines look like Coins: "120" for a Text, Health: fill 0.5 for an Image, or end in :
        // playing for a sounding AudioSource.
        Console.WriteLine(indent + transform.name + (text ? ": \"" + text.text + "\"" : "")
            + (image ? ": fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture) : "") + (audio && audio.isPlaying ? ": playing" : ""));
        foreach (Transform child in transform.children) ShowTree(child, indent + "  ");
    }

    static void ShowObject(GameObject obj)
    {
        Console.WriteLine(obj.name + (obj.activeInHierarchy ? " active" : " inactive") + " at " + obj.transform.position);
        // Only public instance fields declared by the component's own class are listed, so
        // inherited ones such as Behaviour.enabled are left out.
        foreach (Component component in obj.components)
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (field.DeclaringType == component.GetType())
                    Console.WriteLine("  " + component.GetType().Name + "." + field.Name + " = " + field.GetValue(component));
    }
}
