/*
 * Runs enumerator routines cooperatively. Start queues an enumerator, and each Update call
 * advances every queued one by one step, removing those that finish. When a routine's Current is
 * itself an IEnumerator, the step goes to the innermost nested enumerator first, and the outer one
 * only moves on once the nested one reports it is done. WaitForSeconds is such a nestable routine.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace VallaDor
{
	public class Coroutines
	{
	    private List<IEnumerator> m_routines = new List<IEnumerator>();
	    public int Count
	    {
	        get { return m_routines.Count; }
	    }
	    public bool IsRunning
	    {
	        get { return (m_routines.Count > 0); }
	    }
	    public void Start(IEnumerator method)
	    {
	        m_routines.Add(method);
	    }
	    public void Stop(IEnumerator method)
	    {
	        m_routines.Remove(method);
	    }
	    public void StopAll()
	    {
	        m_routines.Clear();
	    }
	    public void Update()
	    {
	        for (int i = 0; i < m_routines.Count; i++)
	        {
	            if (m_routines[i].Current is IEnumerator)
	            {
	                if (this.MoveNext((IEnumerator)m_routines[i].Current))
	                {
	                    continue;
	                }
	            }
	            if (!m_routines[i].MoveNext())
	            {
	                // The decrement keeps i on the element that slides into the freed slot, so no
	                // routine is skipped this tick.
	                m_routines.RemoveAt(i--);
	            }
	        }
	    }
	    public IEnumerator WaitForSeconds(float seconds)
	    {
	        var watch = Stopwatch.StartNew();
	        // Measures real elapsed time, so the wait ends after the given seconds however often
	        // Update is called.
	        while (watch.Elapsed.TotalSeconds < seconds)
	        {
	            yield return 0;
	        }
	    }
	    private bool MoveNext(IEnumerator method)
	    {
	        if (method.Current is IEnumerator)
	        {
	            if (this.MoveNext((IEnumerator)method.Current))
	            {
	                return true;
	            }
	        }
	        return method.MoveNext();
	    }
	}
}
