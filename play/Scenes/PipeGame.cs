using EduUtils.GameUtil;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>Pipe shapes by the cell edges they join: 0 left-right, 1 top-bottom, 2 left-top,
        /// 3 top-right, 4 right-bottom, 5 bottom-left.</summary>
        static readonly string[] PipeShapes = { "LR", "TB", "LT", "TR", "RB", "BL" };

        /// <summary>Pipes: a 3x3 GridRep of cells "cell00".."cell22" (top-left first), each an
        /// ObjectSequence of the six shapes; water enters cell00 from the left and leaves cell22 to
        /// the right.</summary>
        public static void PipeGame()
        {
            PipeGame game = Add<PipeGame>("SCRIPT");
            game.maxPipes = PipeShapes.Length;
            game.grid = Add<GridRep>("grid");
            game.grid.rows = new GridRow[3];
            for (int r = 0; r < 3; r++)
            {
                game.grid.rows[r] = new GridRow(3);
                for (int c = 0; c < 3; c++)
                {
                    string name = "cell" + r + c;
                    GameObject cell = Seq(name, game.maxPipes, game.grid.gameObject, -1 + c, 1 - r).gameObject;
                    for (int s = 0; s < game.maxPipes; s++)
                    {
                        Pipe pipe = cell.transform.GetChild(s).gameObject.AddComponent<Pipe>();
                        pipe.gameObject.AddComponent<SpriteRenderer>();
                        pipe.position = new GridPoint(r, c);
                        pipe.colliders = new BoxCollider2D[2];
                        for (int e = 0; e < 2; e++) pipe.colliders[e] = PipeEdge(name + "-" + s + PipeShapes[s][e], pipe.gameObject, PipeShapes[s][e]);
                    }
                    game.grid.rows[r][c] = cell;
                }
            }
            game.GridStart = new GridPoint(0, 0);
            game.startCollider = PipeEdge("start", Obj("startCell", null, -1, 1), 'L');
            game.endCollider = PipeEdge("end", Obj("endCell", null, 1, -1), 'R');
            game.emptySprites = new Sprite[game.maxPipes];
            game.fullSprites = new Sprite[game.maxPipes];
            for (int s = 0; s < game.maxPipes; s++)
            {
                game.emptySprites[s] = new Sprite();
                game.fullSprites[s] = new Sprite();
            }
            game.face = Add<Animator>("face", null, 3, 2);
            game.bg = Clip("bg", 60);
            game.clickFX = Clip("clickFX", 0.2f);
            game.endFX = Clip("endFX");
        }

        /// <summary>A small box collider at the middle of a cell edge (L, R, T or B).</summary>
        static BoxCollider2D PipeEdge(string name, GameObject parent, char edge)
        {
            float x = edge == 'L' ? -0.5f : edge == 'R' ? 0.5f : 0, y = edge == 'B' ? -0.5f : edge == 'T' ? 0.5f : 0;
            BoxCollider2D box = Add<BoxCollider2D>(name, parent, x, y);
            box.size = new Vector2(0.2f, 0.2f);
            return box;
        }
    }
}
