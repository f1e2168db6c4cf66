 /// <summary>
 /// Four playback states, numbered 0 to 3, from Loading to Stoped.
 /// </summary>
 public enum AudioType
{
	Loading = 0,
	Playing = 1,
    Stoping = 2,
    Stoped = 3 ,
}
