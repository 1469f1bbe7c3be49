/*
 * Slides a score panel in and then counts three labels up, one after another, to given values.
 * ScoreCalculate stores the targets, replays the panel's position tween and starts a short delay.
 * Update runs that delay and then a state machine that counts the first, second and third label in
 * turn. All three stages share one elapsed timer, which is reset between stages.
 */
using UnityEngine;

public class cScoremanager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject gScore = GameObject.Find("Panel (Score)");

		if (gScore != null)
		{
			_TweenPositio = gScore.GetComponent<TweenPosition>();

			Transform	trRank	= gScore.transform.FindChild("S2");
			if (trRank != null)
			{
				m_Sec	= trRank.gameObject.GetComponent<UILabel>();
			}

			trRank		= gScore.transform.FindChild("O2");
			if (trRank != null)
			{
				m_Ob	= trRank.gameObject.GetComponent<UILabel>();
			}
			
			trRank		= gScore.transform.FindChild("E2");
			if (trRank != null)
			{
				m_En	= trRank.gameObject.GetComponent<UILabel>();
			}
		}
	}
	

	private	UILabel		m_Sec;
	private	UILabel		m_Ob;
	private	UILabel		m_En;
	private int			m_iSecA	= 0;
	private int			m_ibA	= 0;
	private int			m_iEnA	= 0;
	private int			m_iSec	= 0;
	private int			m_ib	= 0;
	private int			m_iEn	= 0;

	/// <summary>
	/// Only m_Duar is set here (3 s), the time limit of each count stage; m_Elup is that stage's
	/// elapsed time and starts at 0.
	/// </summary>
	private float		m_Elup,m_Duar =3.0f;
	/// <summary>
	/// m_DuarDown is the 0.7 s wait after ScoreCalculate before the counting returns to its first
	/// stage.
	/// </summary>
	private float		m_ElupDown,m_DuarDown = 0.7f;
	private bool		m_acitive = false;

	private TweenPosition _TweenPositio;


	public void	ScoreCalculate(int sec,int ob,int en)
	{
		m_iSecA 	= sec;
		m_ibA 		= ob;
		m_iEnA  	= en;
		m_acitive 	= true;
		m_ElupDown	= 0;

		// Reset before Play(true) makes each call replay the slide-in from its start.
		_TweenPositio.Reset();
		_TweenPositio.Play(true);
	}
		
	private enum	EScoreState
	{
		stStandby = 0,
		/// <summary>
		/// stSec has the same value as stStandby, so the stStandby case handles both.
		/// </summary>
		stSec  = 0,
		stSecOk = 1,
		stOb = 2,
		stObOk = 3,
		stEn = 4,
		stEnOk
	}
	
	private EScoreState	m_scorestate;
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.T))
		{
			ScoreCalculate(400,234,565);
		}
		
		//대기 시간 
		if(m_acitive)
		{
			if(m_ElupDown < m_DuarDown)
			{
				m_ElupDown += Time.deltaTime;
			}
			else
			{
				m_acitive = false;
				m_scorestate = EScoreState.stStandby;
			}
		}
		
		switch(m_scorestate)
		{
		case EScoreState.stStandby:
			if(m_Elup <	m_Duar)
			{
				m_Elup += Time.deltaTime;
				// The allowed step grows with elapsed time. For a target of 400 at 0.3 s elapsed,
				// one frame may move about 80.
				m_iSec = (int)Mathf.MoveTowards(m_iSec, m_iSecA,(m_iSecA/1.5f) * m_Elup);
				m_Sec.text = m_iSec.ToString();

				if(m_iSec == m_iSecA)
				{
					// Setting the timer past m_Duar makes the next frame reset it and go on to the
					// next stage.
					m_Elup = 4;
				}
			}
			else
			{
				m_Elup = 0;
				m_scorestate = EScoreState.stOb;
			}
			break;
		case EScoreState.stOb:
			if(m_Elup <	m_Duar)
			{
				m_Elup += Time.deltaTime;
				m_ib = (int)Mathf.MoveTowards(m_ib, m_ibA,(m_ibA/1.5f) * m_Elup);
				m_Ob.text = m_ib.ToString();
				
				if(m_ib == m_ibA)
				{
					m_Elup = 4;
				}
			}
			else
			{
				m_Elup = 0;
				m_scorestate = EScoreState.stEn;
			}
			break;
		case EScoreState.stEn:
			if(m_Elup <	m_Duar)
			{
				m_Elup += Time.deltaTime;
				m_iEn = (int)Mathf.MoveTowards(m_iEn,  m_iEnA,( m_iEnA/1.5f) * m_Elup);
				m_En.text = m_iEn.ToString();
				
				if(m_iEn ==  m_iEnA)
				{
					m_Elup = 4;
				}
			}
			else
			{
				m_Elup = 0;
				m_scorestate = EScoreState.stEnOk;
			}
			break;
		case EScoreState.stEnOk:
			
			break;
		}
	}
}
