/*
 * Keeps every running item-effect progress, created on first access.
 */
using System.Collections.Generic;

/// <summary>
/// 道具效果进度管理: every running ProgressCntrol; Reset ends them all (a run ends or restarts).
/// </summary>
public class ProgressManager
{
    private static ProgressManager _pIns = null;

    public static ProgressManager m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                _pIns = new ProgressManager();
            }
            return _pIns;
        }
    }

    private IList<ProgressCntrol> progressLst = new List<ProgressCntrol>();

    public void Add(ProgressCntrol _progress)
    {
        progressLst.Add(_progress);
    }

    public void Remove(ProgressCntrol _progress)
    {
        progressLst.Remove(_progress);
    }

    public void Reset()
    {
        // Each Finish calls Remove on this list, so index 0 always holds a new entry and the loop
        // ends once all are finished.
        while (progressLst.Count > 0)
        {
            progressLst[0].Finish();
        }
    }
}
