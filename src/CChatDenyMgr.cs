/*
 * Loads a list of forbidden phrases from a text file and masks each occurrence of them in chat
 * text with a run of '*'. LoadChatDeny decodes each line with XQConvert.Decrypt, trims it and
 * upper-cases it. It then inserts the line into a shared static list kept in descending length
 * order, with no duplicates. FilterChatDeny walks that list from the longest phrase down. Nothing
 * clears the list, so each load adds to what earlier loads stored, and filtering before any load
 * returns the text unchanged.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class CChatDenyMgr
{
    static private char s_FilterFlag = '*';
    /// <summary>
    /// Kept longest first, so a long phrase is masked before a shorter phrase inside it can break
    /// the longer match apart.
    /// </summary>
    static private LinkedList<string> s_DenyContent = new LinkedList<string>();

    /// <summary>
    /// The file under outParentPath wins; inParentPath is tried only when that file does not exist.
    /// </summary>
    static public void LoadChatDeny(string outParentPath,
                                  string inParentPath,
                                  string fileName)
    {
        string fullPath = outParentPath+fileName;
        if (!File.Exists(fullPath))
        {
            fullPath = inParentPath+fileName;
        }

        if (File.Exists(fullPath))
        {
            using (StreamReader reader = new StreamReader(fullPath, Encoding.GetEncoding(GlobalFunc.GetCharsetType()))) 
            {
                char[] trimCharBefore = {' ', '\t'};
                char[] trimCharAfter = {' ', '\r', '\n', '\t'};
                string strLine = null;
                while ((strLine = reader.ReadLine()) != null)
                {
                    // Decoding comes before trimming, so the whitespace rules apply to the decoded
                    // text.
                    strLine = XQConvert.Decrypt(strLine);
                    strLine = strLine.TrimEnd(trimCharAfter);
                    strLine = strLine.TrimStart(trimCharBefore);
                    if (strLine.Length > 0)
                    {
                        strLine = strLine.ToUpper();
                        if (s_DenyContent.Count > 0)
                        {
                            LinkedListNode<string> node = s_DenyContent.First;
                            for (; node != null; node = node.Next)
                            {
                                // Inserts before the first shorter entry. Equal-length entries
                                // come before that point, so an exact duplicate is met first and
                                // skipped. E.g. [ABCD, XY] plus "KLM" gives [ABCD, KLM, XY].
                                if (node.Value.Length < strLine.Length)
                                {
                                    s_DenyContent.AddBefore(node, strLine);
                                    break;
                                }
                                else if (node.Value == strLine)
                                {
                                    break;
                                }
                            }

                            // The walk ran off the end, so the phrase is no longer than any entry
                            // and is not a duplicate.
                            if (node == null)
                            {
                                s_DenyContent.AddLast(strLine);
                            }
                        }
                        else
                        {
                            s_DenyContent.AddFirst(strLine);
                        }
                    }
                }

                reader.Close();
            }
        }
        else
        {
            Debug.LogWarning("No exist "+fileName+" file.");
        }
    }

    static public string FilterChatDeny(string srcContent)
    {
        if (!string.IsNullOrEmpty(srcContent))
        {
            // Matching runs on an upper-case copy, so it ignores case while the result keeps the
            // caller's own casing.
            string dstContent = srcContent.ToUpper();
            for (LinkedListNode<string> node = s_DenyContent.First; 
                 node != null; node = node.Next)
            {
                int startPos = 0;
                while (startPos < dstContent.Length) 
                {
                    startPos = dstContent.IndexOf(node.Value, startPos);
                    if (startPos >= 0) 
                    {
                        // Masking the copy as well stops later, shorter phrases from matching
                        // inside text that is already masked.
                        dstContent = dstContent.Remove(startPos, node.Value.Length);
                        dstContent = dstContent.Insert(startPos, new string(s_FilterFlag, node.Value.Length));

                        // The same span is masked in the original text, e.g. deny "BAD" turns "a
                        // Bad day" into "a *** day".
                        srcContent = srcContent.Remove(startPos, node.Value.Length);
                        srcContent = srcContent.Insert(startPos, new string(s_FilterFlag, node.Value.Length));

                        // The search resumes after the mask, so matches of one phrase never
                        // overlap.
                        startPos += node.Value.Length;
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        return srcContent;
    }
}
