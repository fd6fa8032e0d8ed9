/*
 * Holds a fixed word list and hands words out one at a time until the list runs out. The
 * constructor fills originalWords and creates an empty workingWords. Awake copies the list into
 * workingWords, shuffles the copy and lowercases every entry. GetWord then takes entries from the
 * end of the list until none are left, after which it returns an empty string.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WordBank : MonoBehaviour
{
    private List<string> originalWords;
    private List<string> workingWords;

    private void Awake()
    {
        // Awake expects the constructor to have filled originalWords and created workingWords;
        // working on a copy leaves originalWords in its listed order.
        workingWords.AddRange(originalWords);
        Shuffle(workingWords);
        ConvertToLower(workingWords);
    }

    private void Shuffle(List<string> list)
    {
        // Each pass swaps position i with a random position from i to the end, since Random.Range
        // with ints excludes its maximum; for 3 words, i = 0 picks 0–2, i = 1 picks 1–2, and i = 2
        // can only pick itself.
        for (int i = 0; i < list.Count; i++)
        {
            int randomIndex = Random.Range(i, list.Count);
            string tempString = list[i];
            list[i] = list[randomIndex];
            list[randomIndex] = tempString;
        }
    }

    private void ConvertToLower(List<string> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Lowercasing matters because TyperController compares typed characters ordinally, so
            // "Pancakes" becomes "pancakes" and a plain p key matches it.
            list[i] = list[i].ToLower();
        }
    }

    public string GetWord()
    {
        string newWord = string.Empty;

        // An empty bank returns the empty string instead of throwing.
        if (workingWords.Count > 0)
        {
            // Last() picks the final entry, but Remove deletes the first equal string, so for a
            // repeated word an earlier copy is removed and one copy stays for a later call.
            newWord = workingWords.Last();
            workingWords.Remove(newWord);
        }

        return newWord;
    }

    public WordBank()
    {
        // Some words appear twice, such as Learning, Physics, Vacation and Cloud, so they can be
        // drawn twice in one run; the order here does not matter because Awake shuffles the copy.
        List<string> list = new List<string>();
        list.Add("Pancakes");
        list.Add("Are");
        list.Add("Delicious");
        list.Add("Amazing");
        list.Add("Breakfast");
        list.Add("Beautiful");
        list.Add("Adventure");
        list.Add("Computer");
        list.Add("Science");
        list.Add("Technology");
        list.Add("Innovation");
        list.Add("Programming");
        list.Add("Artificial");
        list.Add("Intelligence");
        list.Add("Machine");
        list.Add("Learning");
        list.Add("Robotics");
        list.Add("Guitar");
        list.Add("Music");
        list.Add("Harmony");
        list.Add("Dynamic");
        list.Add("Game");
        list.Add("Development");
        list.Add("Creativity");
        list.Add("Design");
        list.Add("Engineer");
        list.Add("Physics");
        list.Add("Math");
        list.Add("Numbers");
        list.Add("Algorithms");
        list.Add("Software");
        list.Add("Engineering");
        list.Add("Java");
        list.Add("Python");
        list.Add("CSharp");
        list.Add("Ruby");
        list.Add("JavaScript");
        list.Add("HTML");
        list.Add("CSS");
        list.Add("Databases");
        list.Add("Backend");
        list.Add("Frontend");
        list.Add("UI");
        list.Add("UX");
        list.Add("Cloud");
        list.Add("Server");
        list.Add("Database");
        list.Add("BigData");
        list.Add("Data");
        list.Add("Analysis");
        list.Add("Visualization");
        list.Add("Statistics");
        list.Add("AI");
        list.Add("Neural");
        list.Add("Networks");
        list.Add("Deep");
        list.Add("Learning");
        list.Add("Robots");
        list.Add("Autonomous");
        list.Add("Vehicles");
        list.Add("Space");
        list.Add("Exploration");
        list.Add("Mars");
        list.Add("Astronomy");
        list.Add("Astronaut");
        list.Add("Physics");
        list.Add("Quantum");
        list.Add("Mechanics");
        list.Add("Research");
        list.Add("Biology");
        list.Add("Genetics");
        list.Add("Cells");
        list.Add("Microscope");
        list.Add("Chemistry");
        list.Add("Lab");
        list.Add("Element");
        list.Add("Molecule");
        list.Add("Particle");
        list.Add("Atom");
        list.Add("Earth");
        list.Add("Nature");
        list.Add("Plants");
        list.Add("Animals");
        list.Add("Conservation");
        list.Add("Wildlife");
        list.Add("Climate");
        list.Add("Sustainability");
        list.Add("Eco");
        list.Add("Environment");
        list.Add("Ocean");
        list.Add("Coral");
        list.Add("Reef");
        list.Add("Mountain");
        list.Add("Lake");
        list.Add("River");
        list.Add("Forest");
        list.Add("Desert");
        list.Add("Tundra");
        list.Add("Jungle");
        list.Add("Safari");
        list.Add("Trip");
        list.Add("Vacation");
        list.Add("Journey");
        list.Add("Explorer");
        list.Add("Tourism");
        list.Add("Vacation");
        list.Add("Beach");
        list.Add("Sunshine");
        list.Add("Snow");
        list.Add("Rain");
        list.Add("Clouds");
        list.Add("Sunset");
        list.Add("Sunrise");
        list.Add("Sky");
        list.Add("Cloud");
        list.Add("Rainforest");
        list.Add("Cave");
        list.Add("Rock");
        list.Add("Hill");
        list.Add("Trail");
        originalWords = list;
        workingWords = new List<string>();
    }
}
