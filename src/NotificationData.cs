/// <summary>
/// 一条通知: 名字和发送时附带的参数
/// </summary>
public class NotificationData
{
    public string Name { get; private set; }

    /// <summary>
    /// The arguments in the order the sender gave them; empty when none were given.
    /// </summary>
    public object[] Data { get; private set; }

    public NotificationData(string name, object[] data)
    {
        Name = name;
        Data = data ?? new object[0];
    }
}
