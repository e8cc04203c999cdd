/*
 * Builds the snake scene: an 8 by 10 GridRep of cells, the head, a body prefab, one eatable item
 * as the only block to generate, a tree block, the poof effect and four mobile arrow buttons. It
 * then sets the move speed, the start point and the start length.
 */
using System.Collections.Generic;
using EduUtils.Games.Snake;
using EduUtils.GameUtil;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>Plant trees: a grid of 8 rows by 10 columns of cells named "ROW_COL" (row 0 at
        /// the top); the snake starts at 3_6 heading left, two body parts behind it.</summary>
        public static void TreeSnake()
        {
            TreeSnake game = Add<TreeSnake>("SCRIPT");
            MainCamera();
            GridRep grid = Add<GridRep>("grid");
            grid.rows = new GridRow[8];
            for (int r = 0; r < 8; r++)
            {
                grid.rows[r] = new GridRow(10);
                // Cell r_c sits at x c - 4.5 and y 3.5 - r. So the ten columns span -4.5..4.5 and
                // the eight rows 3.5..-3.5, centred on the origin.
                for (int c = 0; c < 10; c++) grid.rows[r][c] = Obj(r + "_" + c, grid.gameObject, c - 4.5f, 3.5f - r);
            }
            game.grid = grid;
            // The snake list starts with the head alone.
            game.snake = new List<SnakeElement> { Add<SnakeHead>("head", null, 0, -6) };
            game.snakeBodyPrefab = Prefab("body").AddComponent<SnakeElement>();
            SnakeBlock item = Prefab("item").AddComponent<SnakeBlock>();
            item.eatable = true;
            game.blocksToGenerate = new List<SnakeBlock> { item };
            game.treePrefab = Prefab("tree").AddComponent<SnakeBlock>();
            game.wrongPoofPrefab = Effect("poof");
            string[] arrows = { "left", "right", "up", "down" };
            game.mobileInputIndicators = new SnakeMobileInputButton[4];
            // Button i gets direction (Direction)i. The labels match only if Direction's values
            // 0..3 run in the arrows' order: left, right, up, down.
            for (int i = 0; i < 4; i++)
            {
                game.mobileInputIndicators[i] = Add<SnakeMobileInputButton>(arrows[i], null, -7 + i, -4.5f);
                game.mobileInputIndicators[i].buttonDirection = (SnakeMobileInputButton.Direction)i;
            }
            // The snake moves one cell every half second.
            game.moveSpeedInSeconds = 0.5f;
            // Row 3, column 6 is the cell named "3_6", at x 1.5 and y 0.5.
            game.startPosition = new GridPoint(3, 6);
            game.startElementCount = 2;
            game.lifeHUD = Lives();
            game.bg = Clip("bg", 60);
            game.goodFX = Clip("goodFX");
            game.badFX = Clip("badFX");
        }
    }
}
