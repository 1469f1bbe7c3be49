/*
 * Keeps a 3 by 3 set of floor tiles around this object as it moves, so the ground never runs out.
 * getTilePos turns an x/z position into 150-unit cell indices and rewrites an axis only when that
 * cell index modulo 3 changes. The position array and the last phases persist between calls, so
 * each axis keeps its previous placement until its phase changes. Start places the tiles for the
 * origin and Update repositions them every frame.
 */
using UnityEngine;


public class cGroundManager : MonoBehaviour
{
    public const int iUnit = 150;
    /// <summary>
    /// trans needs at least nine entries. In the grid logic below, index i belongs to column i % 3
    /// and to row 0-2, 3-5 or 6-8.
    /// </summary>
    public Transform[] trans;   // 3 * 3 陣列地板

    /// <summary>
    /// getTilePos writes into this same array on every call, so after the first call the same array
    /// object is returned each time.
    /// </summary>
    Vector3[] m_lastV3;

    /// <summary>
    /// -1 matches no phase, so the first call fills both axes.
    /// </summary>
    int m_iLastPhaseX = -1;
    int m_iLastPhaseZ = -1;

    // Use this for initialization
    void Start()
    {
        Vector3[] v3Pos = getTilePos(0f, 0f);
        if (v3Pos == null)
        {
            return;
        }

        for (int i = 0; i < 9; i++)
        {
            // This writes into the shared array, so the y set here carries into every later
            // Update, which never touches y.
            v3Pos[i].y = transform.localPosition.y;
            trans[i].localPosition = v3Pos[i];
        }
    }

    void Update()
    {
        // 控制地板移動
        Vector3[] v3Pos = getTilePos(transform.localPosition.x, transform.localPosition.z);

        if (v3Pos == null)
        {
            return;
        }

        for (int i = 0; i < 9; i++)
        {
            trans[i].localPosition = v3Pos[i];
        }
    }

	public Vector3[] getTilePos(float _fposX, float _fposZ)
	{
		Vector3[] v3 = m_lastV3;
		if (v3 == null)
		{
			v3 = new Vector3[9];
		}

		// Integer division truncates toward zero, so every position in (-150, 150) is cell 0. For
		// example, z = -100 and z = 100 both give iZ = 0, while z = -160 gives -1.
		int iZ = ((int)_fposZ / iUnit);
		int iX = ((int)_fposX / iUnit);

		int iPhaseZ = iZ % 3; // iPhaseZ 可能為負數
		int iPhaseX = iX % 3;

		// For iZ = -1, -1 % 3 is -1, and (-1 + 3) % 3 gives phase 2.
		iPhaseZ = ((iPhaseZ % 3) + 3) % 3; // 此行是用來將負數改成正數
		iPhaseX = ((iPhaseX % 3) + 3) % 3;

        // x 軸
        if (iPhaseX == m_iLastPhaseX)
        {
            
        }
        else
        {
            m_iLastPhaseX = iPhaseX;
            // Each column gets cell iX-1, iX or iX+1, and the assignment rotates with the phase,
            // so crossing one cell moves only one column. Moving from x = 100 (iX 0, phase 0) to x
            // = 160 (iX 1, phase 1) keeps columns 1 and 2 at 0 and 150 and moves column 0 from
            // -150 to 300.
            if (iPhaseX == 2)
            {
                for (int i = 0; i < 9; i++)
                {
                    switch (i % 9)
                    {
                        case 2:
                        case 5:
                        case 8:
                            v3[i].x = (iX - 1) * iUnit;
                            break;
                        case 0:
                        case 3 :
                        case 6 :
                            v3[i].x = (iX )* iUnit;
                            break;
                        case 1:
                        case 4 :
                        case 7 :
                            v3[i].x = (iX + 1) * iUnit;
                            break;
                    }
                }
            }
			else if (iPhaseX == 0 )
            {
                for (int i = 0; i < 9; i++)
                {
                    switch (i % 9)
                    {
                        case 0:
                        case 3 :
                        case 6 :
                            v3[i].x = (iX - 1) * iUnit;
                            break;
                        case 1:
                        case 4 :
                        case 7 :
                            v3[i].x = (iX) * iUnit;
                            break;
                        case 2:
                        case 5 :
                        case 8 :
                            v3[i].x = (iX + 1) * iUnit;
                            break;
                    }
                }
            }
            else if (iPhaseX == 1 )
            {
                for (int i = 0; i < 9; i++)
                {
                    switch (i % 9)
                    {
                        case 1:
                        case 4 :
                        case 7 :
                            v3[i].x = (iX - 1) * iUnit;
                            break;
                        case 2:
                        case 5 :
                        case 8 :
                            v3[i].x = (iX) * iUnit;
                            break;
                        case 0:
                        case 3 :
                        case 6 :
                            v3[i].x = (iX + 1) * iUnit;
                            break;
                    }
                }
            }
        }

        // z 軸控制
        if (iPhaseZ == m_iLastPhaseZ)
        {

        }
        else
        {
            m_iLastPhaseZ = iPhaseZ;
            // Rows rotate the same way along z. At phase 0, row 0-2 is the high side and row 6-8
            // the low side. Moving from z = 100 to z = 160 keeps rows 0-2 at 150 and 3-5 at 0, and
            // moves row 6-8 from -150 to 300.
            if (iPhaseZ == 1 )
            {
                for (int i = 0; i < 9; i++)
                {
                    switch (i % 9)
                    {
                        case 6:
                        case 7:
                        case 8:
                            v3[i].z = (iZ + 1) * iUnit;
                            break;
                        case 0:
                        case 1:
                        case 2:
                            v3[i].z = (iZ) * iUnit;
                            break;
                        case 3:
                        case 4:
                        case 5:
                            v3[i].z = (iZ - 1) * iUnit;
                            break;
                    }
                }
            }
            if (iPhaseZ == 0)
            {
                for (int i = 0; i < 9; i++)
                {
                    switch (i % 9)
                    {
                        case 0:
                        case 1:
                        case 2:
                            v3[i].z = (iZ + 1) * iUnit;
                            break;
                        case 3:
                        case 4:
                        case 5:
                            v3[i].z = (iZ) * iUnit;
                            break;
                        case 6:
                        case 7:
                        case 8:
                            v3[i].z = (iZ - 1) * iUnit;
                            break;
                    }
                    
                }
            }
            if (iPhaseZ == 2)
            {
                for (int i = 0; i < 9; i++)
                {
                    switch (i % 9)
                    {
                        case 3:
                        case 4:
                        case 5:
                            v3[i].z = (iZ + 1) * iUnit;
                            break;
                        case 6:
                        case 7:
                        case 8:
                            v3[i].z = (iZ) * iUnit;
                            break;
                        case 0:
                        case 1:
                        case 2:
                            v3[i].z = (iZ - 1) * iUnit;
                            break;
                    }
                    
                }
            }
        }
        m_lastV3 = v3;


        return v3;
    }

}
