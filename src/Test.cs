/*
 * Holds the data for a letter-grid word puzzle: a letter group with its valid words and a grid of
 * ColumnCount by RowCount blocks. It also makes random picks of a remaining word, a start cell and
 * a placement direction.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Test : MonoBehaviour
{
    /// <summary>
    /// The exclusive upper bound for the direction draw, which gives directions 0, 1 or 2.
    /// </summary>
    private const int wordType = 3;

    public int ColumnCount;
    public int RowCount;

    public HashSet<string> ValidWords;

    public HashSet<string> FoundWords;

    public LetterGroup CurrentLetterGroup;

    public List<LetterBlock> LetterBlocks = new List<LetterBlock>();

    public Dictionary<HashSet<int>, char> LetterBlockIndecesByTags = new Dictionary<HashSet<int>, char>();
    /// <summary>
    /// Adds one entry per letter, each keyed by a new empty set. HashSet keys compare by reference,
    /// so repeated letters still get separate entries.
    /// </summary>
    private void InitializeLetterBlockIndecesByTags()
    {
        char[] letters = CurrentLetterGroup.Letters;
        LetterBlockIndecesByTags.Clear();
        for (int i = 0; i < letters.Length; i++)
        {
            HashSet<int> indeces = new HashSet<int>();
            LetterBlockIndecesByTags.Add(indeces, letters[i]);
        }
    }

    public HashSet<string> RemainingWords = new HashSet<string>();

    private void InitializeLetterGroup()
    {
        //make copy because we remove words eventually
        ValidWords = new HashSet<string>(CurrentLetterGroup.ValidWords);
        RemainingWords = ValidWords;
    }

    private void InitializeFirstLetterBlocks()
    {
        LetterBlocks.Clear();
        string randomWord = GetRandomRemainingWord();

        for (int i = 0; i < ColumnCount; i++)
        {
            for (int j = 0; j < RowCount; j++)
            {

            }
        }
    }

    /// <summary>
    /// Example: 5 columns and 4 rows give 20 blocks, with indices 0 to 19.
    /// </summary>
    private int GetBlockCount()
    {
        return ColumnCount * RowCount;
    }

    public List<int> GetCustomWordIndeces(string customWord)
    {
        List<int> indeces = new List<int>();

        int startIndex = Random.Range(0, GetBlockCount());

        int direction = Random.Range(0, wordType);

        return indeces;
    }

    private void GetCustomWordIndecesByType(int type)
    {

    }

    //make sure we only call when letter block set contains letters
    private string GetRandomRemainingWord()
    {
        // On an empty set, Random.Range(0, 0) returns 0 and ElementAt throws, which is why the
        // rule above applies.
        int random = Random.Range(0, RemainingWords.Count);
        return RemainingWords.ElementAt(random);
    }
}

/// <summary>
/// Serializable so Unity can store it and show it in the inspector.
/// </summary>
[System.Serializable]
public class LetterBlock
{
    public char Letter;
    public int Index;
}

[System.Serializable]
public class LetterGroup
{
    public string[] ValidWords;
    public char[] Letters;
}
