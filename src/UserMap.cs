/*
 * Holds the player's base index and x/y position plus the map's bounds and size. Init puts the
 * base at index 0, (0,0), and sets a 600 by 600 map from (0,0) to (600,600). The properties read
 * and write fields with no check that the base lies inside the bounds.
 */
using UnityEngine;

public class UserMap {

	private int m_baseIndex;

	private int m_baseX;

	private int m_baseY;

	private int m_minX;

	private int m_minY;

	private int m_maxX;

	private int m_maxY;

	private int m_sizeX;

	private int m_sizeY;

	public int baseIndex{
		get{return m_baseIndex;}
		set{m_baseIndex = value;}

	}

	public int baseX{
		get{return m_baseX;}
		set{m_baseX = value;}
	}

	public int baseY{
		get{return m_baseY;}
		set{m_baseY = value;}
	}

	public int minX{
		get{return m_minX;}
		set{m_minX = value;}
	}

	public int minY{
		get{return m_minY;}
		set{m_minY = value;}
	}

	public int maxX{
		get{return m_maxX;}
		set{m_maxX = value;}
	}

	public int maxY{
		get{return m_maxY;}
		set{m_maxY = value;}
	}

	public int sizeX{
		get{return m_sizeX;}
		set{m_sizeX = value;}
	}

	public int sizeY{
		get{return m_sizeY;}
		set{m_sizeY = value;}
	}

	public void Init(){
		m_baseIndex = 0;
		m_baseX = 0;
		m_baseY = 0;
		m_minX = 0;
		m_minY = 0;
		m_maxX = 600;
		m_maxY = 600;
		m_sizeX = 600;
		m_sizeY = 600;
	}

}
