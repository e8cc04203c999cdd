/*
 * Builds a sudoku board prefab. Its SudokuBoard holds a 3 by 3 SimpleSpriteGrid of ten-frame value
 * sequences, nine number buttons, face and hand animators, lives and clips. The script keeps the
 * board as its level, and the board refers back to the script.
 */
using EduUtils.GameUtil;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>Sudoku sums: the level is an inactive board template with cells "cell00".."cell22"
        /// (values "value00".."value22", 0..9) and buttons "button1".."button9".</summary>
        public static void SudokuReload()
        {
            SudokuReload game = Add<SudokuReload>("SCRIPT");
            SudokuBoard board = Prefab("board").AddComponent<SudokuBoard>();
            board.grid = Add<SimpleSpriteGrid>("grid", board.gameObject);
            board.grid.grid = new MultiDimensionalSpriteArray[3];
            // grid[r][c] is row r, column c. Cells start at x -3 and y 1, so row 0 is the top row
            // and column 0 the left one.
            for (int r = 0; r < 3; r++)
            {
                board.grid.grid[r] = new MultiDimensionalSpriteArray(3);
                for (int c = 0; c < 3; c++)
                {
                    GameObject cell = Add<SpriteRenderer>("cell" + r + c, board.gameObject, -3 + c, 1 - r).gameObject;
                    board.grid.grid[r][c] = Seq("value" + r + c, 10, cell);
                }
            }
            board.buttons = new GameObject[9];
            // Button k is named with k + 1, so button1..button9 sit from x -4 to 4.
            for (int k = 0; k < 9; k++) board.buttons[k] = Obj("button" + (k + 1), board.gameObject, -4 + k, -3);
            board.face = Add<Animator>("face", null, 3, 1);
            board.hand = Add<Animator>("hand", null, 3, 0);
            board.lifeHUD = Lives();
            // reference and game.level link the board and the script both ways.
            board.reference = game;
            board.bg = Clip("bg", 60);
            board.goodFX = Clip("goodFX");
            board.badFX = Clip("badFX");
            board.clickFX = Clip("clickFX", 0.2f);
            game.level = board;
        }
    }
}
