/*
 * Serializable data class with two public string fields: a keyword and a destination URL.
 */
using System;
using UnityEngine;

[Serializable]
public class AdText
{
    public string keyword;
    public string destUrl;
}
