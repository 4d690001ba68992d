/*
 * Loads a text settings file through WWW and applies each recognised line to HOEngine's static
 * flags, QualitySettings or Screen before loading the next scene. Keys are matched with StartsWith
 * and values are taken from the text after the last '=', so lines with any other key are ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Hayate;
using UnityEngine;

public class ConfigFromFile : MonoBehaviour 
{
    public string filePath;
    void Awake()
    {
        // Reads the config file, then moves on to the next scene in build order.
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {

        WWW www = new WWW(filePath);
        
        yield return www;

        if (www != null)
        {
            //create the stringreader
            StringReader sr = new StringReader(www.text);

            //hold string here
            string s;

            //while there's stuff to read
            while ((s = sr.ReadLine()) != null)
            {
                // Lines starting with // are comments; empty lines fall through the Length check
                // below.
                if (s.StartsWith("//"))
                {
                    continue;
                }

                if (s.Length > 0)
                {
                    if (s.StartsWith("language"))
                    {
                        // The value is searched for in the whole line and the first match wins, so
                        // one line sets at most one flag, but several language lines can each set
                        // theirs.
                        if (s.Contains("english"))
                        {
                            HOEngine.forceEng = true;
                        }
                        else if (s.Contains("french"))
                        {
                            HOEngine.forceFre = true;
                        }
                        else if (s.Contains("spanish"))
                        {
                            HOEngine.forceSpa = true;
                        }
                        else if (s.Contains("german"))
                        {
                            HOEngine.forceGer = true;
                        }
                        else if (s.Contains("italian"))
                        {
                            HOEngine.forceIta = true;
                        }
                    }

                    if (s.StartsWith("quality"))
                    {
                        string[] data = s.Split("=".ToCharArray());
                        // The text after the last '=' must parse as an integer; otherwise
                        // Convert.ToInt32 throws, the coroutine stops and the next scene is never
                        // loaded. The false argument skips the expensive changes.
                        int value = System.Convert.ToInt32(data[data.Length-1]);
                        if(value != QualitySettings.GetQualityLevel())
                        {
                            QualitySettings.SetQualityLevel(value, false);
                        }
                    }

                    if (s.StartsWith("vSync"))
                    {
                        string[] data = s.Split("=".ToCharArray());
                        Debug.Log(QualitySettings.vSyncCount);
                        // A value containing neither false nor true leaves vSyncCount unchanged;
                        // weblinks below behaves the same way.
                        if(data[data.Length-1].Contains("false"))
                            QualitySettings.vSyncCount = 0;
                        else if (data[data.Length - 1].Contains("true"))
                            QualitySettings.vSyncCount = 1;
                    }

                    if (s.StartsWith("weblinks"))
                    {
                        string[] data = s.Split("=".ToCharArray());
                        if (data[data.Length - 1].Contains("false"))
                            HOEngine.enableWeblinks = false;
                        else if (data[data.Length - 1].Contains("true"))
                            HOEngine.enableWeblinks = true;
                    }

                    if (s.StartsWith("fullscreen"))
                    {
                        string[] data = s.Split("=".ToCharArray());

                        // Unlike the keys above, any value not containing false turns fullscreen
                        // on.
                        if (data[data.Length - 1].Contains("false"))
                            Screen.fullScreen = false;
                        else
                            Screen.fullScreen = true;
                    }
                    
                
                }
            }
            //close the stringreader
            sr.Close();
        }
        // Runs once parsing ends, whatever keys the file held.
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
