using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// on each level object: its characters, the kills made and whether it is played by day
/// </summary>
public class LevelScript : MonoBehaviour
{
    public int killCount;
    public List<GameObject> _characters;
    public bool isHostageLevel;
    public bool isDay = true;

    public void startGame()
    {
        foreach (GameObject character in _characters)
            character.GetComponent<Animator>().enabled = true;
    }

    public void alertAllcharacters()
    {
        foreach (GameObject character in _characters)
            character.GetComponent<Animator>().SetBool("Alert", true);
    }

    public void SlowDownEnvironment()
    {
        foreach (GameObject character in _characters)
            character.GetComponent<Animator>().speed = 0.1f;
    }
}
