/*
 * Holds one field object's grid state (its current cell, the cell it will move to, its travel
 * direction, arrow colour and booster-bomb flag), with a copy constructor that duplicates that
 * state field by field.
 */
using UnityEngine;

public class GameFieldObjectData
{
    public Point position;
    public Point nextPosition;
    public GameFieldObjectDirectionOfMoving directionOfTravel;
    public ArrowColor arrowColor;
    public bool isBoosterBomb;

    public GameFieldObjectData(Point _position, GameFieldObjectDirectionOfMoving _directionOfTravel, ArrowColor _arrowColor, bool _isBoosterBomb = false)
    {
        position = _position;
        // Starts with no pending move: the next cell equals the current one until something
        // changes it.
        nextPosition = _position;
        directionOfTravel = _directionOfTravel;
        arrowColor = _arrowColor;
        isBoosterBomb = _isBoosterBomb;
    }

    public GameFieldObjectData(GameFieldObjectData gameFieldObjectData)
    {
        position = gameFieldObjectData.position;
        nextPosition = gameFieldObjectData.nextPosition;
        directionOfTravel = gameFieldObjectData.directionOfTravel;
        arrowColor = gameFieldObjectData.arrowColor;
        isBoosterBomb = gameFieldObjectData.isBoosterBomb;
    }
}
