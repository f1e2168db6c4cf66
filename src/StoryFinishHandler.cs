/*
 * Callback with no parameters or result, for a finished story.
 */
using UnityEngine;

public delegate void StoryFinishHandler();
