using Horizon.PathFinding;
using Xunit;
using Vector3 = UnityEngine.Vector3;

/// <summary>Skill-area geometry and the straight move on the battle field.</summary>
public class AreaAndMoveTests
{
    [Fact]
    public void AreaChecksTellInsideFromOutside()
    {
        Vector3 center = new Vector3(1f, 1f, 0f);
        // A hit is the distance to the center (never zero), a miss is -1.
        Assert.Equal(2f, AreaCheck.CheckPositionInRound(new Vector3(3f, 1f, 0f), center, 2.5f), 3);
        Assert.Equal(-1f, AreaCheck.CheckPositionInRound(new Vector3(4f, 1f, 0f), center, 2.5f));
        Assert.True(AreaCheck.CheckPositionInRound(center, center, 1f) > 0);
        // Sector facing +X (angle 0) with a 30 degree half angle; 180 faces -X.
        Assert.True(AreaCheck.CheckPositionInSector(new Vector3(3f, 1.5f, 0f), center, 0f, 30f, 3f) > 0);
        Assert.Equal(-1f, AreaCheck.CheckPositionInSector(new Vector3(1f, 3f, 0f), center, 0f, 30f, 3f));
        Assert.True(AreaCheck.CheckPositionInSector(new Vector3(-1f, 1f, 0f), center, 180f, 30f, 3f) > 0);
        // Rectangle 4 long (along the facing) and 2 wide, centred; the half rectangle keeps its front half.
        Assert.True(AreaCheck.CheckPositionInRectangle(new Vector3(-0.5f, 1.5f, 0f), center, 0f, 2f, 4f) > 0);
        Assert.Equal(-1f, AreaCheck.CheckPositionInRectangle(new Vector3(1f, 2.5f, 0f), center, 0f, 2f, 4f));
        Assert.Equal(-1f, AreaCheck.CheckPositionInHalfRectangle(new Vector3(-0.5f, 1f, 0f), center, 0f, 2f, 4f));
        Assert.True(AreaCheck.CheckPositionInHalfRectangle(new Vector3(2.5f, 1f, 0f), center, 0f, 2f, 4f) > 0);
        Assert.Equal(-1f, AreaCheck.CheckPositionInHalfHalfRectangle(new Vector3(2f, 1.8f, 0f), center, 0f, 2f, 4f));
        // Round targets count their radius.
        Assert.True(AreaCheck.CheckRoundInRound(new Vector3(4f, 1f, 0f), 1.2f, center, 2f) > 0);
        Assert.Equal(-1f, AreaCheck.CheckRoundInRectangle(new Vector3(1f, 3.5f, 0f), 1f, center, 0f, 2f, 4f));
    }

    [Fact]
    public void StraightMoveReachesItsEndAndCallsTheHandlerOnce()
    {
        NavMeshMove move = new NavMeshMove();
        move.Start(new Horizon.PathFinding.Vector3(0f, 0f, 0f), false, false, -1, 2f);
        int ended = 0;
        move.EndMoveHandler = ok => ended++;
        move.MoveTo(new Horizon.PathFinding.Vector3(0f, 0f, 0f), new Horizon.PathFinding.Vector3(3f, 0f, 0f));

        move.Update(1f);
        Assert.Equal(ObjectState.MOVING, move.GetObjectState());
        Assert.Equal(2f, move.position.x, 3);
        move.Update(1f);
        move.Update(1f);

        Assert.Equal(3f, move.position.x, 3);
        Assert.Equal(1, ended);
    }
}
