/*
 * Passes Current and Reset straight to the inner enumerator and guards only MoveNext. If a step
 * throws, the exception goes to each registered block and MoveNext returns false, which any runner
 * reads as the coroutine having finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Wraps a coroutine: an exception from its step goes to the catch blocks and ends it.
/// </summary>
public class InterceptableEnumerator : IEnumerator
{
    private IEnumerator m_enumerator;
    private List<Action<Exception>> m_catchBlocks = new List<Action<Exception>>();

    public InterceptableEnumerator(IEnumerator enumerator)
    {
        m_enumerator = enumerator;
    }

    public object Current
    {
        get
        {
            return m_enumerator.Current;
        }
    }

    public void RegisterCatchBlock(Action<Exception> catchBlock)
    {
        m_catchBlocks.Add(catchBlock);
    }

    public bool MoveNext()
    {
        try
        {
            return m_enumerator.MoveNext();
        }
        catch (Exception e)
        {
            // The blocks run in the order they were registered. With none registered the exception
            // is simply dropped, and the coroutine still ends, so its later steps never run.
            for (int i = 0; i < m_catchBlocks.Count; i++)
            {
                m_catchBlocks[i](e);
            }
            return false;
        }
    }

    public void Reset()
    {
        m_enumerator.Reset();
    }
}
