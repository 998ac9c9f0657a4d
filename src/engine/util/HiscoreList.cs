/*
 * Keeps a fixed-size list of score entries in descending order. An add walks down from the top to
 * the first entry whose score is not higher, inserts the new entry there and pushes the lower
 * entries down by one, so the last entry drops off. Each moved or inserted entry rebuilds its
 * display text for its new place. Lookups that find nothing return NULL_ENTRY, and the best entry
 * for the local player can be uploaded under this list's name.
 */
using System;
using com.alrania.engine.adapters;

namespace com.alrania.engine.util
{
  public class HiscoreList
  {
    public const int NONE = 0;
    public const int PLAYER_1 = 1;
    public const int PLAYER_2 = 2;
    
    public static HiscoreEntry NULL_ENTRY;
    
    private HiscoreEntry[] list;
    private int capacity;
    private string hiscoreName;

    
    
    public HiscoreList(int capacity, string hiscoreName)
    {
      this.capacity = capacity;
      this.hiscoreName = hiscoreName;           
      clear();
    }
    
    /// <summary>
    /// A new score goes above equal scores. Example: with scores 100, 50, 0, adding 50 returns
    /// place 1, the old 50 moves to place 2 and the 0 is dropped. It returns -1 when the score is
    /// lower than every entry.
    /// </summary>
    public int add(int score, string tag, int selectedProperty)
    {
      for (int a = 0; a < list.Length; a++)
      {
        if (score >= list[a].score)
        {
          insert(score, tag, selectedProperty, a);
          return a;
        }
      }
      return -1;
    }
    
    public int add(int score, int playerNumber, int selectedProperty)
    {
      for (int a = 0; a < list.Length; a++)
      {
        if (score >= list[a].score)
        {
          // The tag is the username that the resource layer reports for this player number.
          insert(score, StaticHolder.resources.getUsername(playerNumber), selectedProperty, a);
          return a;
        }
      }
      return -1;
    }
    
    private void insert(int score, string tag, string difficulty, string stage, int selectedProperty, int place)
    {
      // Copying runs from the bottom up, so each entry is copied before it is overwritten; the
      // last entry's old values are lost.
      for (int a = list.Length - 2; a >= place; a--)
      {
        list[a + 1].score = list[a].score;
        list[a + 1].tag = list[a].tag;
        list[a + 1].difficulty = list[a].difficulty;
        list[a + 1].stage = list[a].stage;
        list[a + 1].selectedProperty = list[a].selectedProperty;
        list[a + 1].createText(a + 1);
      }
      list[place].score = score;
      list[place].tag = tag;
      list[place].difficulty = difficulty;
      list[place].stage = stage;
      list[place].selectedProperty = selectedProperty;
      // The inserted entry's text is rebuilt here; entries moved down are rebuilt for their new
      // place in the loop above.
      list[place].createText(place);
    }
    
    private void insert(int score, string tag, int selectedProperty, int place)
    {
      insert(score, tag, "", "", selectedProperty, place);
    }
    
    public int getScore(int place)
    {
      return list[place].score;
    }
    
    public string getTag(int place)
    {
      return list[place].tag;
    }
    
    public int size()
    {
      return list.Length;
    }  
    
    public HiscoreEntry[] getList()
    {
      return list;
    }
    
    public void clearSelectedProperties()
    {
      for (int a = 0; a < capacity; a++)
      {
        list[a].selectedProperty = 0;
      }
    }
    
    /// <summary>
    /// Replaces the array with fresh entries, so an array obtained earlier from getList no longer
    /// reflects the list.
    /// </summary>
    public void clear()
    {
      list = new HiscoreEntry[capacity];
      for (int a = 0; a < capacity; a++)
      {
        list[a] = new HiscoreEntry();
      }
    }
    
    public int getSelectedProperty(int place)
    {
      return list[place].selectedProperty;
    }
    
    public string getTextForPlace(int i)
    {
      return list[i].text;
    }
    
    // online scoring    
    public bool uploadBest()
    {
      // Because the list is sorted, the first entry tagged with player 0's username is that
      // player's highest score.
      string username = StaticHolder.resources.getUsername(0);
      HiscoreEntry entry = getFirstEntryFor(username);
      return StaticHolder.resources.uploadHiscore(entry, hiscoreName);
    }
    
    public HiscoreEntry getFirstEntryFor(string username)
    {
      for (int a = 0; a < list.Length; a++)
      {
        if (list[a].tag.Equals(username))
        {
          return list[a];
        }
      }
      
      return NULL_ENTRY;
    }
    
    /// <summary>
    /// Unlike add, it inserts nothing when the first qualifying place already holds the same score
    /// under the same username. It still returns that place, so a repeated submission does not make
    /// a duplicate.
    /// </summary>
    public int addV2(int score, string username, string difficulty, string stage, int selectedProperty)
    {
      for (int a = 0; a < list.Length; a++)
      {
        if (score >= list[a].score)
        {
          if (!(score == list[a].score && username.Equals(list[a].tag)))
          {
            insert(score, username, difficulty, stage, selectedProperty, a);
          }
          return a;
        }
      }
      return -1;
    }
    
    public bool willQualifyForList(int score)
    {
      for (int a = 0; a < list.Length; a++)
      {
        if (score >= list[a].score)
        {
          return true;
        }
      }
      return false;
    }
    
    /// <summary>
    /// Returns the highest-placed entry with a nonzero selectedProperty, or NULL_ENTRY when there
    /// is none.
    /// </summary>
    public HiscoreEntry getLatest()
    {
      for (int a = 0; a < capacity; a++)
      {
        if (list[a].selectedProperty != 0)
        {
          return list[a];
        }
      }
      
      return NULL_ENTRY;
    }
    
    public void addV2(HiscoreEntry hiscoreEntry)
    {
      // The entry's selectedProperty is not carried over; the new entry gets 0.
      addV2(hiscoreEntry.score, hiscoreEntry.tag, hiscoreEntry.difficulty, hiscoreEntry.stage, 0);
    }

    
  }
}
