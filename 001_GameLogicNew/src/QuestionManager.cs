/// <summary>
/// 题管理类
/// </summary>
public class QuestionManager
{
    /// <summary>
    /// The private constructor loads the XML bank, so it runs once, on the first m_pIns read.
    /// </summary>
    private QuestionManager()
    {
        Config = new QuestionConfig();
    }

    private static QuestionManager _pIns = null;
    private static readonly object lockHelper = new object();

    public static QuestionManager m_pIns
    {
        get
        {
            // Double-checked lock: the outer test skips locking once the instance exists, and the
            // inner test stops two threads from both constructing it.
            if (_pIns == null)
            {
                lock (lockHelper)
                {
                    if (_pIns == null)
                    {
                        _pIns = new QuestionManager();
                    }
                }
            }
            return _pIns;
        }
    }

    public QuestionConfig Config { get; private set; }

}
