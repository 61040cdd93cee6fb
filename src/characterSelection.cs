/*
 * Shows one child object at a time as the selected hero, remembering the choice in PlayerPrefs
 * under CharacterSelected. Awake restores the saved index and activates that child. The toggle
 * methods step through the children with wraparound, and Update writes the index back every frame.
 * Two optional pictures are scaled by 1.1 to highlight index 0 or 1.
 */
using UnityEngine;

public class characterSelection : MonoBehaviour
{
    private GameObject[] characterList;
    public int index;

    public GameObject ArcherPicture, KnightPicture;
    void Awake()
    {
        // GetInt returns 0 when the key was never saved, so the first child is the default.
        index = PlayerPrefs.GetInt("CharacterSelected");
        characterList = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            characterList[i] = transform.GetChild(i).gameObject;
        }

        foreach (GameObject go in characterList)
        {
            go.SetActive(false);
        }

        if (characterList[index])
        {
            characterList[index].SetActive(true);
            if(ArcherPicture && KnightPicture)
            {
                if(index == 1)
                {
                    ArcherPicture.transform.localScale *= 1.1f;
                }
                if (index == 0)
                {
                    KnightPicture.transform.localScale *= 1.1f; 
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        PlayerPrefs.SetInt("CharacterSelected", index);
    }
    public void ToggleLeft()
    {
        characterList[index].SetActive(false);

        // The index wraps: with two children, stepping left from 0 lands on 1.
        index--;
        if(index < 0)
        {
            index = characterList.Length - 1;
        }

        characterList[index].SetActive(true);
        SetPictureSize();

    }

    public void ToggleRight()
    {
        characterList[index].SetActive(false);
        index++;
        if (index == characterList.Length)
        {
            index = 0;
        }
            
        characterList[index].SetActive(true);

        SetPictureSize();


    }

    public void SetPictureSize()
    {
        // Scales are relative, so each call undoes the other picture's enlargement; indexes other
        // than 0 and 1 leave both pictures unchanged.
        if (ArcherPicture && KnightPicture)
        {
            if(index == 1)
            {
                ArcherPicture.transform.localScale *= 1.1f;
                KnightPicture.transform.localScale /= 1.1f;
            }
            if (index == 0)
            {
                ArcherPicture.transform.localScale /= 1.1f;
                KnightPicture.transform.localScale *= 1.1f;
            }
        }
    }
}
