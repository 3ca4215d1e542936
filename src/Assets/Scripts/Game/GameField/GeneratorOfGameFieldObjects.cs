/*
 * Generates random sets of arrow objects on the game grid and rejects any set that would settle
 * into a match. Each object gets a free cell, a random direction and a random color. Each
 * candidate set is run through a simulation that slides every object along its direction until
 * nothing can move. A flood fill over the settled cells then checks whether any same-colored
 * connected group reaches three. Attempts repeat up to a fixed limit, and the grid size is read
 * from GameFieldGrid.Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GeneratorOfGameFieldObjects
{
    public GeneratorOfGameFieldObjects()
    {

    }

    /// <summary>
    /// Retries up to 300 times to place count objects on an empty field so that the settled layout
    /// has no group of three or more. If every attempt has a match, the loop ends on the limit and
    /// the last attempt's list is returned anyway. The returned objects hold their starting cells,
    /// not their settled ones.
    /// </summary>
    public List<GameFieldObjectData> GenerateGameFieldObjects(int count)
    {
        var generatedGameFieldObjectsList = new List<GameFieldObjectData>();
        int failCounter = 0;
        bool isGenerated = false;
        while (!isGenerated && failCounter < 300)
        {
            ++failCounter;
            // Each attempt starts again from the full grid, so points used by a failed attempt are
            // free again.
            generatedGameFieldObjectsList.Clear();
            List<Point> fieldPointsList = new List<Point>();
            for (int i = 0; i < GameFieldGrid.Instance.CellsInGameField.x; ++i)
            {
                for (int j = 0; j < GameFieldGrid.Instance.CellsInGameField.y; ++j)
                {
                    fieldPointsList.Add(new Point(i, j));
                }
            }

            for (int i = 0; i < count; ++i)
            {
                Point randomPoint = fieldPointsList[UnityEngine.Random.Range(0, fieldPointsList.Count)];
                // Removing the chosen point means no two objects in one attempt share a cell.
                fieldPointsList.Remove(randomPoint);
                // Random.Range with int arguments excludes the upper bound, so the value cast to
                // each enum lies between 1 and its member count minus one; for five members that
                // is 1 to 4.
                GameFieldObjectData generatedGameFieldObject = new GameFieldObjectData(randomPoint, (GameFieldObjectDirectionOfMoving)UnityEngine.Random.Range(1, Enum.GetValues(typeof(GameFieldObjectDirectionOfMoving)).Length), (ArrowColor)UnityEngine.Random.Range(1, Enum.GetValues(typeof(ArrowColor)).Length), false);
                generatedGameFieldObjectsList.Add(generatedGameFieldObject);
            }
            List<GameFieldObjectData> generatedGameFieldObjectsFinalPositionList = CalculateGeneratedGameFieldObjectsFinalPosition(generatedGameFieldObjectsList);
            bool isMatchExists = false;
            foreach (GameFieldObjectData gameFieldObject in generatedGameFieldObjectsFinalPositionList)
            {
                // Any object whose same-colored connected group, itself included, has three or
                // more members rejects the attempt.
                if (FindAllNearestAvailableGameFieldObjects(gameFieldObject, generatedGameFieldObjectsFinalPositionList).Count >= 3)
                {
                    isMatchExists = true;
                    break;
                }
            }
            if (!isMatchExists)
            {
                isGenerated = true;
            }
        }
        return generatedGameFieldObjectsList;
    }

    /// <summary>
    /// Works like GenerateGameFieldObjects but uses only cells not held by
    /// gameFieldObjectsOnGameField and allows up to 100 attempts. Only the new objects are
    /// returned, even though the match check covers existing and new objects together.
    /// </summary>
    public List<GameFieldObjectData> GenerateFillGameFieldObjects(int count, List<GameFieldObjectData> gameFieldObjectsOnGameField)
    {

        var generatedGameFieldObjectsList = new List<GameFieldObjectData>();
        int failCounter = 0;
        bool isGenerated = false;
        while (!isGenerated && failCounter < 100)
        {
            ++failCounter;
            generatedGameFieldObjectsList.Clear();
            List<Point> fieldPointsList = new List<Point>();
            for (int i = 0; i < GameFieldGrid.Instance.CellsInGameField.x; ++i)
            {
                for (int j = 0; j < GameFieldGrid.Instance.CellsInGameField.y; ++j)
                {
                    if (!gameFieldObjectsOnGameField.Exists(item => item.position == new Point(i, j)))
                    {
                        fieldPointsList.Add(new Point(i, j));
                    }
                }
            }

            // Stops once no free cell is left; with 3 free cells and count 5, only 3 objects are
            // made.
            for (int i = 0; i < count && fieldPointsList.Count > 0; ++i)
            {
                Point randomPoint = fieldPointsList[UnityEngine.Random.Range(0, fieldPointsList.Count)];
                fieldPointsList.Remove(randomPoint);
                GameFieldObjectData generatedGameFieldObject = new GameFieldObjectData(randomPoint, (GameFieldObjectDirectionOfMoving)UnityEngine.Random.Range(1, Enum.GetValues(typeof(GameFieldObjectDirectionOfMoving)).Length), (ArrowColor)UnityEngine.Random.Range(1, Enum.GetValues(typeof(ArrowColor)).Length), false);
                generatedGameFieldObjectsList.Add(generatedGameFieldObject);
            }

            // Existing objects are included so their movement and colors affect where the new ones
            // settle and which groups form.
            List<GameFieldObjectData> gameFieldObjectList = new List<GameFieldObjectData>();
            gameFieldObjectList.AddRange(gameFieldObjectsOnGameField);
            gameFieldObjectList.AddRange(generatedGameFieldObjectsList);
            List<GameFieldObjectData> generatedGameFieldObjectsFinalPositionList = CalculateGeneratedGameFieldObjectsFinalPosition(gameFieldObjectList);
            bool isMatchExists = false;
            foreach (GameFieldObjectData gameFieldObject in generatedGameFieldObjectsFinalPositionList)
            {
                if (FindAllNearestAvailableGameFieldObjects(gameFieldObject, generatedGameFieldObjectsFinalPositionList).Count >= 3)
                {
                    isMatchExists = true;
                    break;
                }
            }
            if (!isMatchExists)
            {
                isGenerated = true;
            }
        }
        return generatedGameFieldObjectsList;
    }

    /// <summary>
    /// Moves new objects built from each input and leaves the input objects' own fields untouched.
    /// Each pass first commits the nextPosition an object reserved earlier, then reserves the
    /// adjacent cell in its direction when that is possible. Passes repeat until one changes
    /// nothing, and then every object's position equals its nextPosition.
    /// </summary>
    private List<GameFieldObjectData> CalculateGeneratedGameFieldObjectsFinalPosition(List<GameFieldObjectData> gameFieldObjectsList)
    {
        var generatedGameFieldObjectsFinalPositionList = new List<GameFieldObjectData>();
        gameFieldObjectsList.ForEach(item => generatedGameFieldObjectsFinalPositionList.Add(new GameFieldObjectData(item)));
        bool isPositionChanged = true;
        while (isPositionChanged)
        {
            isPositionChanged = false;
            for (int i = 0; i < generatedGameFieldObjectsFinalPositionList.Count; ++i)
            {
                generatedGameFieldObjectsFinalPositionList[i].position = generatedGameFieldObjectsFinalPositionList[i].nextPosition;
                Point objPositionPoint = generatedGameFieldObjectsFinalPositionList[i].position;
                Point nextPositionPoint = GameFieldGrid.Instance.GetNearPoint(objPositionPoint, generatedGameFieldObjectsFinalPositionList[i].directionOfTravel);
                // Checking both position and nextPosition of every object stops two objects from
                // reserving the same cell in one pass; a point from GetNearPoint equal to the
                // current one counts as no move.
                bool isCanChangePositionToNext = nextPositionPoint != objPositionPoint && generatedGameFieldObjectsFinalPositionList.TrueForAll(item => (item.position != nextPositionPoint && item.nextPosition != nextPositionPoint));
                if (isCanChangePositionToNext)
                {
                    isPositionChanged = true;
                    generatedGameFieldObjectsFinalPositionList[i].nextPosition = nextPositionPoint;
                }
            }
        }
        return generatedGameFieldObjectsFinalPositionList;
    }

    /// <summary>
    /// Breadth-first flood fill from startGameFieldObject over same-colored objects in the cells
    /// GetNeighbours returns. Returns the whole connected group including the start, so a lone
    /// object gives a count of 1.
    /// </summary>
    private List<GameFieldObjectData> FindAllNearestAvailableGameFieldObjects(GameFieldObjectData startGameFieldObject, List<GameFieldObjectData> gameFieldObjectsList)
    {
        List<GameFieldObjectData> nearestAvailableGameFieldObjectsList = new List<GameFieldObjectData>();
        List<GameFieldObjectData> fromSearchGameFieldObjectsList = new List<GameFieldObjectData>();
        List<GameFieldObjectData> passedGameFieldObjectsList = new List<GameFieldObjectData>();
        nearestAvailableGameFieldObjectsList.Add(startGameFieldObject);
        fromSearchGameFieldObjectsList.Add(startGameFieldObject);
        passedGameFieldObjectsList.Add(startGameFieldObject);
        while (fromSearchGameFieldObjectsList.Count > 0)
        {
            GameFieldObjectData gameFieldObject = fromSearchGameFieldObjectsList[0];
            fromSearchGameFieldObjectsList.RemoveAt(0);
            List<Point> neighboursGameFieldPointsList = GameFieldGrid.Instance.GetNeighbours(gameFieldObject.position);
            List<GameFieldObjectData> nearestGameFieldObject = new List<GameFieldObjectData>();
            foreach (Point point in neighboursGameFieldPointsList)
            {
                // Comparing with the expanded object's color is enough, since only objects
                // matching the start's color are ever queued.
                gameFieldObjectsList.FindAll(item => item.position == point && item.arrowColor == gameFieldObject.arrowColor).ForEach(item => nearestGameFieldObject.Add(item));
            }
            foreach (GameFieldObjectData gameFieldObjectAvailable in nearestGameFieldObject)
            {
                // The passed list keeps an object from being queued twice, so the loop ends once
                // the group is exhausted.
                if (passedGameFieldObjectsList.IndexOf(gameFieldObjectAvailable) == -1)
                {
                    fromSearchGameFieldObjectsList.Add(gameFieldObjectAvailable);
                    passedGameFieldObjectsList.Add(gameFieldObjectAvailable);
                    nearestAvailableGameFieldObjectsList.Add(gameFieldObjectAvailable);
                }
            }
        }
        return nearestAvailableGameFieldObjectsList;
    }
}
