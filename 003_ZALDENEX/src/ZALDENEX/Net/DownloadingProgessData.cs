/*
 * Counts the files that must be downloaded and those finished, and derives a progress fraction and
 * a remaining count from them. Reset zeroes both counters, and the Add methods accumulate into
 * them. Each of these three raises DidChangeEvent whenever it changes state, so listeners can
 * refresh.
 */
using System;

namespace ZALDENEX.Net
{
    public class DownloadingProgessData
    {
        public event Action<DownloadingProgessData> DidChangeEvent;

        private int m_downloadEndNum;

        private int m_needDownloadNum;

        public float ProgressValue
        {
            get
            {
                // When nothing is needed this is 0f/0f, which gives NaN rather than throwing.
                return (float)m_downloadEndNum / (float)m_needDownloadNum;
            }
        }

        public float ProgressValueRetryed(int needDownloadNum)
        {
            // Counts progress only against a new, smaller total. For example, with need 10, end 7
            // and needDownloadNum 5, the result is (7+5-10)/5 = 0.4.
            return (float)(m_downloadEndNum + needDownloadNum - m_needDownloadNum) / (float)needDownloadNum;
        }

        public int LeftFileNum
        {
            get
            {
                return m_needDownloadNum - m_downloadEndNum;
            }
        }

        public bool IsNeedDownlaoding
        {
            get
            {
                return m_needDownloadNum > 0;
            }
        }

        public void Reset()
        {
            m_needDownloadNum = m_downloadEndNum = 0;

            if (null != DidChangeEvent)
            {
                DidChangeEvent(this);
            }
        }

        public void AddNeedDownlaodNum(int num)
        {
            m_needDownloadNum += num;

            if (null != DidChangeEvent)
            {
                DidChangeEvent(this);
            }
        }

        public void AddDownloadEndNum(int num)
        {
            // Once finished reaches needed, further calls are ignored and raise no event, but one
            // call can overshoot: with need 3 and end 2, adding 5 gives 7.
            if (m_downloadEndNum >= m_needDownloadNum)
            {
                return;
            }

            m_downloadEndNum += num;

            if (null != DidChangeEvent)
            {
                DidChangeEvent(this);
            }
        }
    }
}
