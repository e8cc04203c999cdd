/*
 * Snake segment subtype adding nothing beyond SnakeElement's cell tracking.
 */
using UnityEngine;

namespace  EduUtils.Games.Snake{
    public class SnakeHead : SnakeElement {
}
}
