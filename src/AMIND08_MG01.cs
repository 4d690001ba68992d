/*
 * Runs a 5×5 number puzzle: clicking a cell cycles its number from 1 to 5, and the puzzle is
 * solved when each row and column holds five distinct numbers. Start binds each matrix slot to the
 * scene object CELL_ plus its row and column digits and seeds its number. IncrementNum updates
 * both the label text and matrix, and OnClick checks victory after each click, reporting success
 * to LogicManager once per instance through the success flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AMIND08_MG01 : MonoBehaviour
{
    /// <summary>
    /// A value type, so the matrix[x, y].num assignment in IncrementNum writes into the array
    /// element, while the foreach in Start only reads copies.
    /// </summary>
    private struct cell
    {
        public GameObject go;
        public int num;
        public cell(GameObject _go, int _num) {
            go = _go;
            num = _num;
        }
    }

    private bool success;

    /// <summary>
    /// Indexed [row, column]. CheckVictory reads only these numbers, so for any cell not yet
    /// clicked the value seeded in Start counts, not its label text.
    /// </summary>
    private cell[,] matrix = new cell[5, 5];

    public void Start()
    {
        InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
        InputManager.Mouse0DownAttach(OnClick);
        InputManager.MouseOverAttach(OnOver);
        
        matrix[0, 0] = new cell(GameObject.Find("CELL_00"), 1);
        matrix[0, 1] = new cell(GameObject.Find("CELL_01"), 1);
        matrix[0, 2] = new cell(GameObject.Find("CELL_02"), 1);
        matrix[0, 3] = new cell(GameObject.Find("CELL_03"), 1);
        matrix[0, 4] = new cell(GameObject.Find("CELL_04"), 1);

        matrix[1, 0] = new cell(GameObject.Find("CELL_10"), 1);
        matrix[1, 1] = new cell(GameObject.Find("CELL_11"), 4);
        matrix[1, 2] = new cell(GameObject.Find("CELL_12"), 5);
        matrix[1, 3] = new cell(GameObject.Find("CELL_13"), 2);
        matrix[1, 4] = new cell(GameObject.Find("CELL_14"), 1);

        matrix[2, 0] = new cell(GameObject.Find("CELL_20"), 1);
        matrix[2, 1] = new cell(GameObject.Find("CELL_21"), 1);
        matrix[2, 2] = new cell(GameObject.Find("CELL_22"), 1);
        matrix[2, 3] = new cell(GameObject.Find("CELL_23"), 5);
        matrix[2, 4] = new cell(GameObject.Find("CELL_24"), 1);

        matrix[3, 0] = new cell(GameObject.Find("CELL_30"), 1);
        matrix[3, 1] = new cell(GameObject.Find("CELL_31"), 2);
        matrix[3, 2] = new cell(GameObject.Find("CELL_32"), 4);
        matrix[3, 3] = new cell(GameObject.Find("CELL_33"), 1);
        matrix[3, 4] = new cell(GameObject.Find("CELL_34"), 1);
            
        matrix[4, 0] = new cell(GameObject.Find("CELL_40"), 1);
        matrix[4, 1] = new cell(GameObject.Find("CELL_41"), 1);
        matrix[4, 2] = new cell(GameObject.Find("CELL_42"), 2);
        matrix[4, 3] = new cell(GameObject.Find("CELL_43"), 1);
        matrix[4, 4] = new cell(GameObject.Find("CELL_44"), 1);

        Shader fontShader = Shader.Find("GUI/Text Shader");

        foreach (cell cell in matrix)
        {
            cell.go.GetComponentInChildren<TextMesh>().renderer.material.shader = fontShader;
        }
    }
    
    
    
    public void Update()
    {
    }

    private void OnDestroy()
    {
        InputManager.Mouse0DownDetach(OnClick);
        InputManager.MouseOverDetach(OnOver);
    }

    #region game logic

    /// <summary>
    /// Cycles the label from 1 to 5 and back: "5" becomes 6 and wraps to 1. The grid slot comes
    /// from the parent name's characters at positions 5 and 6, so "CELL_23" writes matrix[2, 3];
    /// the text must already be an integer.
    /// </summary>
    private void IncrementNum(TextMesh _textMesh) {
        int nume = int.Parse(_textMesh.text);
        
        if (++nume == 6)
            nume = 1;

        int x = int.Parse(_textMesh.transform.parent.name[5].ToString());
        int y = int.Parse(_textMesh.transform.parent.name[6].ToString());
        matrix[x, y].num = nume;
        _textMesh.text = nume.ToString();
    }

    /// <summary>
    /// Returns false at the first number already seen in the row. Row 1, seeded 1, 4, 5, 2, 1,
    /// fails at its last cell. Since values stay in 1 to 5, five distinct numbers means each
    /// appears once.
    /// </summary>
    private bool CheckRaw(int raw)
    {
        var numList = new List<int>();

        numList.Add(matrix[raw, 0].num);
        
        if (!numList.Contains(matrix[raw, 1].num))
            numList.Add(matrix[raw, 1].num);
        else 
            return false;

        if (!numList.Contains(matrix[raw, 2].num))
            numList.Add(matrix[raw, 2].num);
        else 
            return false;

        if (!numList.Contains(matrix[raw, 3].num))
            numList.Add(matrix[raw, 3].num);
        else
            return false;

        if (!numList.Contains(matrix[raw, 4].num))
            numList.Add(matrix[raw, 4].num);
        else
            return false;

        return true;
    }

    /// <summary>
    /// Same test as CheckRaw, down one column.
    /// </summary>
    private bool CheckColumn(int column)
    {
        var numList = new List<int>();

        numList.Add(matrix[0, column].num);

        if (!numList.Contains(matrix[1, column].num))
            numList.Add(matrix[1, column].num);
        else
            return false;
        
        if (!numList.Contains(matrix[2, column].num))
            numList.Add(matrix[2, column].num);
        else
            return false;
        
        if (!numList.Contains(matrix[3, column].num))
            numList.Add(matrix[3, column].num);
        else
            return false;
        
        if (!numList.Contains(matrix[4, column].num))
            numList.Add(matrix[4, column].num);
        else
            return false;

        return true;
    }

    public bool CheckVictory()
    {
        bool result = false;

        // The && chain stops at the first failing row or column.
        if (CheckRaw(0) &&
            CheckRaw(1) &&
            CheckRaw(2) &&
            CheckRaw(3) &&
            CheckRaw(4) &&
            CheckColumn(0) &&
            CheckColumn(1) &&
            CheckColumn(2) &&
            CheckColumn(3) &&
            CheckColumn(4))
        {
            result = true;
        }

        return result;
    }

    #endregion


    #region Input handling
    void OnClick(InputEventArgs e)
    {
        if (e.hit_obj == null)
            return;

        // Any hit object whose name contains "CELL" is treated as a cell. The success flag keeps
        // MinigameSuccess to one call even if later clicks solve the grid again.
        if (e.hit_obj.name.Contains("CELL")) {
            Ariel.Play("mousePositivo_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
            IncrementNum(e.hit_obj.GetComponentInChildren<TextMesh>());
            if (CheckVictory() && !success)
            {
                success = true;
                LogicManager.MinigameSuccess();
            }
            
        }
    }

    private void OnOver(MouseOverArgs e)
    {
        
    }

    #endregion
}
