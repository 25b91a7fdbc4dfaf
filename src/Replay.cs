using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The frames recorded while playing, one per physics step. The cursor counts frames from 1, as
/// GameRePlayLayer's m_CurFrame does: cursor n shows frame n (m_Frames[n-1]), and 0 still shows the
/// first one, so each LostFrame/NextFrame keeps in step with the layer's --/++ of m_CurFrame.
/// </summary>
public class Replay
{
	private List<ReplayInformation> m_Frames = new List<ReplayInformation>();
	private int m_CurFrame = 0;

	public void AddReplayInformation(ReplayInformation info)
	{
		m_Frames.Add(info);
	}

	public void Clear()
	{
		m_Frames.Clear();
		m_CurFrame = 0;
	}

	public int CurrentTotalFrame()
	{
		return m_Frames.Count;
	}

	/// <summary>
	/// Null when nothing was recorded.
	/// </summary>
	public ReplayInformation GetTheLastFrameInformation()
	{
		if (m_Frames.Count == 0)
		{
			return null;
		}
		return m_Frames[m_Frames.Count - 1];
	}

	//cursor on the last frame
	public void StartReplay()
	{
		m_CurFrame = m_Frames.Count;
	}

	//one frame back, stopping at the first
	public ReplayInformation LostFrame()
	{
		if (m_CurFrame > 0)
		{
			--m_CurFrame;
		}
		return getCurFrame();
	}

	//one frame on, stopping at the last
	public ReplayInformation NextFrame()
	{
		if (m_CurFrame < m_Frames.Count)
		{
			++m_CurFrame;
		}
		return getCurFrame();
	}

	/// <summary>
	/// Drops the frames after the one shown, so recording goes on from it.
	/// </summary>
	public void EndReplay()
	{
		int keep = Mathf.Max(m_CurFrame, 1);
		if (keep < m_Frames.Count)
		{
			m_Frames.RemoveRange(keep, m_Frames.Count - keep);
		}
		m_CurFrame = m_Frames.Count;
	}

	private ReplayInformation getCurFrame()
	{
		if (m_Frames.Count == 0)
		{
			return null;
		}
		return m_Frames[Mathf.Max(m_CurFrame - 1, 0)];
	}
}
