/*
 * Runs a turn-based battle between two TankLeader1 sides, the player and the enemy, one tank
 * action at a time. At the start of each turn StartAct marks every tank on both sides as able to
 * act. The ACTION state then takes an act-able tank from the current side and has it use its
 * skill, passing NextAct as the callback, so control moves on tank by tank. NextAct alternates
 * sides and stays on one side once the other is spent. When neither side can act, NextAct starts a
 * new turn. SetData and SetFirstAct must run before StartGame. The END state shows the result,
 * taking it from a BattleData object when one is found.
 */
using UnityEngine;

public class BattleController : MonoBehaviour 
{
    /// <summary>
    /// Results are seen from the player's side: GAME_LOSE when it is wiped out, GAME_WIN when the
    /// enemy side is; PEACE means the fight goes on.
    /// </summary>
    public const int GAME_WIN = 0;
    public const int GAME_LOSE = 1;
    public const int GAME_PEACE = 2;
    public const int GAME_RUN = -1;

    public enum STATE
    {
        ACTION,
        WAIT,
        END,
    }

    /// <summary>
    /// The last turn played is one less than this value: with 40, turns 1 to 39 are played, and
    /// reaching 40 ends the battle as overtime.
    /// </summary>
    public int m_maxTurn = 40;

    public bool m_isPlayerFrist;
    
    public int m_curTurn;

    public BattleUI m_battleUI;

    public ResultUI m_resultUI;

    private TankLeader1 m_player;

    private TankLeader1 m_enemy;

    private TankLeader1 m_first;

    private TankLeader1 m_two;

    /// <summary>
    /// True when the side stored in m_first acts next. StartAct sets it back to true at the start
    /// of each turn.
    /// </summary>
    private bool m_curActIsFirst;
    private int m_curActIndex;
    private int m_countTime;

    private bool m_isCountTime;

    private bool m_isOverTurn;

    /// <summary>
    /// Both "all tanks spent" flags are refreshed by CheckIsActiveTank just before NextAct reads
    /// them.
    /// </summary>
    private bool m_curFistAllTankNotActive;

    private bool m_curTwoAllTankNotActive;

    private int m_result;

	private STATE m_state;

    //跳过比赛
    private bool m_isSkipBattle;

	/// <summary>
	/// Only stores the two sides; m_first and m_two stay unset until SetFirstAct runs.
	/// </summary>
	public void SetData(TankLeader1 player, TankLeader1 enemey,int maxTurn)
    {
        m_player = player;
        m_enemy = enemey;

        m_curTurn = 1;

        m_maxTurn = maxTurn;
		m_battleUI.SetData(m_player, m_enemy,this);
    }

    public void SetFirstAct(bool isPlayer)
    {
        m_isPlayerFrist = isPlayer;

        if (m_isPlayerFrist)
        {
            m_first = m_player;
            m_two = m_enemy;
        }
        else
        {
            m_first = m_enemy;
            m_two = m_player;
        }
    }

    public void StartGame()
    {
        m_curTurn = 1;
        m_curActIndex = 1;
        StartTurn();
    }

    public void SkipBattle()
	{
        TankLeader.s_isCountFps = false;
        Debug.Log("skip battle!!!");
		m_isSkipBattle = true;
		SetState( STATE.END );
    }

    public void ShowLeader()
    {
        Debug.Log("show leader!!!");
    }


    public void Tick()
    {
        
    }
    //** 执行下一次动作
    public void NextAct()
    {
		// After a skip, a late skill callback returns here, so no further action starts.
		if( m_isSkipBattle )
			return;
		
        m_result = CheckIsLiveTank();
		if( m_result == GAME_PEACE)
		{
        	bool flag = CheckIsActiveTank();
        	if (flag)
        	{
	            m_curActIndex++;
	            // Sides alternate, but a spent side is passed over. For example, if the first side
	            // just acted and the second has no act-able tank, the flag flips back and the
	            // first side acts again.
	            m_curActIsFirst = !m_curActIsFirst;
				
	            if (m_curActIsFirst)
	            {
	                if (m_curFistAllTankNotActive)
	                {
	                    m_curActIsFirst = false;
	                }
	            }
	            else
	            {
	                if (m_curTwoAllTankNotActive)
	                {
	                    m_curActIsFirst = true;
	                }
	            }
				
				SetState( STATE.ACTION );
	        }
	        else
	        {
	            // Neither side has an act-able tank left, so the turn is over.
	            NextTurn();
	        }
		}
		else
		{
			SetState( STATE.END );
		}
    }
	
	private void SetState( STATE state )
	{
		m_state = state;
		switch( state )
		{
		case STATE.ACTION:
			TankLeader1 t = null;
	        if (m_curActIsFirst)
	        {
	            t = m_first;
	        }
	        else
	        {
	            t = m_two;
	        }
	        Tank tank = null;
	        tank = t.GetCanActiveTank();
	        if (tank != null)
	        {
	            t.UseSkill(tank.m_tankData.m_position, NextAct);
	        }
	        else
	        {
	            // With no tank to act, NextAct is called directly instead of through a skill
	            // callback, and the loop goes on within the same call.
	            NextAct();
	        }
			break;
		case STATE.WAIT:
            m_isCountTime = true;
			break;
		case STATE.END:
			GameObject go = GameObject.FindWithTag( "BattleData" );
			if( null != go )
			{
				BattleData bd = go.GetComponent<BattleData>();
				// A skipped battle has no client result of its own, so only a normal finish is
				// compared. In both cases the server's m_battleResult replaces m_result.
				if( false == m_isSkipBattle && m_result != bd.m_battleResult )
				{
					Debug.LogWarning( "客户端与服务器结果不一至!!! 战斗ID: " + bd.GetBattleId() + "客户端结果为: " + m_result + "服务器结果为:" + bd.m_battleResult );
				}
				m_result = bd.m_battleResult;
			}
			
			// Running out of turns counts as a loss whatever m_result holds.
			if( m_isOverTurn )
				m_resultUI.Show( GAME_LOSE );
			else
				m_resultUI.Show( m_result );
			break;
		}
	}

	
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

    private void StartTurn()
    {
        m_curTurn = 1;
        StartAct();
    }

    private void NextTurn()
    {
        m_result = CheckIsLiveTank();
        // 2 is GAME_PEACE: both sides still have living tanks.
        if (m_result == 2)
        {
            m_curTurn++;
            m_battleUI.SetTurn(m_curTurn, m_maxTurn);
            // The turn counter shown in the UI is updated before the limit check, so the final
            // overtime turn number is also shown.
            if (m_curTurn < m_maxTurn)
            {
                StartAct();
            }
            else
            {
                ProOverTime();
            }
        }
        else
        {
            SetState( STATE.END );
        }
    }

    private void StartAct()
    {
        m_curActIndex = 1;
        m_curActIsFirst = true;
        m_first.SetAllCanActive();
        m_two.SetAllCanActive();
		SetState( STATE.ACTION );
    }

    private void ProOverTime()
    {
        m_isOverTurn = true;
		SetState( STATE.END );
    }

    private bool CheckIsActiveTank()
    {
        bool flag = false;
        Tank tank = m_first.GetCanActiveTank();
        if (tank != null)
        {
            m_curFistAllTankNotActive = false;
            flag = true;
        }
        else
        {    
            m_curFistAllTankNotActive = true;
        }
        tank = m_two.GetCanActiveTank();
        if (tank != null)
        {
            m_curTwoAllTankNotActive = false;
            flag = true;
        }
        else
        {
            m_curTwoAllTankNotActive = true;
        }
        return flag;
    }

    private int CheckIsLiveTank()
    {
        // The player's side is checked first, so if both are dead the result is GAME_LOSE.
        bool isDead=m_player.GetAllDead();
        if(isDead)
        {
            return GAME_LOSE;
        }
        isDead=m_enemy.GetAllDead();
        if(isDead)
        {
            return GAME_WIN;
        }
        return GAME_PEACE;
    }

    private void SkillEnd()
    {
        Debug.Log("use skill end");
    }
}
