/*
 * Checks the building controllers: a model preview turns green or red depending on whether its
 * corner points stand over ground tagged Arena, and the base, water and terrain buildings tint
 * themselves and are finished by DisableComponent. A finished building has its collider and
 * BuildingId enabled, turns white, and switches on its extra part, the door joint or the fire. The
 * base and water buildings are finished through a PhotonView RPC to all targets, the model and the
 * terrain building by a direct call.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildingTests : SceneTest
{
    /// <summary>A model preview standing over a 10 by 10 Arena ground, its four check points at its corners.</summary>
    static BuildingModelController Model(Vector3 position)
    {
        // The player stands off the ground at z −20; the tests read its canBuild to see whether
        // the model allows building.
        Player("me", new Vector3(0, 0, -20));
        // The ground box is centred at y −0.5 with size 10 by 1 by 10, so its top is at y 0 and it
        // spans −5 to 5 in x and z, the kind of box Physics.Raycast tests.
        GameObject ground = Program.Make("Ground", null, typeof(BoxCollider));
        ground.tag = "Arena";
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.GetComponent<BoxCollider>().size = new Vector3(10, 1, 10);
        ground.SetActive(true);
        var model = Building<BuildingModelController>();
        model.transform.position = position;
        // The check points are children at local offsets of ±0.5 in x and z, so they move with the
        // model.
        model.chekPoinsts = new[] { new Vector3(0.5f, 0, 0.5f), new Vector3(-0.5f, 0, 0.5f), new Vector3(-0.5f, 0, -0.5f), new Vector3(0.5f, 0, -0.5f) }
            .Select(corner => { Transform point = Program.Make("Point", model.gameObject).transform; point.localPosition = corner; return point; }).ToArray();
        model.llider = new[] { model.GetComponent<BoxCollider>() };
        model.gameObject.SetActive(true);
        // One frame lets the model judge where it stands before the tests look.
        Loop.Step();
        return model;
    }

    [Fact]
    public void AModelOnTheArenaIsGreenAndLetsMeBuild()
    {
        BuildingModelController model = Model(new Vector3(0, 0.5f, 0));
        Assert.True(GameObject.Find("me").GetComponent<NetworkPlayer>().canBuild);
        Assert.Equal(Color.green, model.GetComponentInChildren<Renderer>().material.color);

        // Finishing the preview enables its collider and BuildingId, turns it white and removes
        // its own BuildingModelController.
        model.DisableComponent();
        Assert.True(model.GetComponent<BoxCollider>().enabled && model.GetComponent<BuildingId>().enabled);
        Assert.Equal(Color.white, model.GetComponentInChildren<Renderer>().material.color);
        Assert.Null(model.GetComponent<BuildingModelController>());
    }

    /// <summary>
    /// Each case moves the model 4.8 from the centre, so two corners land at 5.3, past the ground's
    /// edge at 5, while the other two stay over the ground.
    /// </summary>
    [Theory]
    [InlineData(4.8f, 0)]
    [InlineData(-4.8f, 0)]
    [InlineData(0, -4.8f)]
    public void AModelWithACornerOffTheGroundIsRed(float x, float z)
    {
        BuildingModelController model = Model(new Vector3(0, 0.5f, 0));
        // The model starts over the centre and is then moved, with one more frame for the new
        // place to count.
        model.transform.position = new Vector3(x, 0.5f, z);
        Loop.Step();

        Assert.False(GameObject.Find("me").GetComponent<NetworkPlayer>().canBuild);
        Assert.Equal(Color.red, model.GetComponentInChildren<Renderer>().material.color);
    }

    [Fact]
    public void ABaseBuildingIsTintedAndFinalizedByRpcWithItsDoor()
    {
        var building = Building<BuildingForBaseController>();
        building.rnd = building.GetComponentInChildren<Renderer>();
        building.llider = new Collider[] { building.GetComponent<BoxCollider>() };
        // With itsDoor set, the finish is expected to activate the joint, which starts inactive so
        // the change shows, and to parent the door to it.
        building.itsDoor = true;
        building.joint = Program.Make("Joint", building.gameObject);
        building.joint.SetActive(false);
        building.door = Program.Make("Door", building.gameObject);
        building.gameObject.SetActive(true);
        // While canBuild is false the building is red; one frame after it is set, green.
        Loop.Step();
        Assert.Equal(Color.red, building.rnd.material.color);
        building.canBuild = true;
        Loop.Step();
        Assert.Equal(Color.green, building.rnd.material.color);

        building.GetComponent<PhotonView>().RPC("DisableComponent", PhotonTargets.All);
        Assert.True(building.GetComponent<BuildingId>().enabled && building.llider[0].enabled && building.joint.activeSelf);
        Assert.Same(building.joint.transform, building.door.transform.parent);
        Assert.Equal(Color.white, building.rnd.material.color);
    }

    [Fact]
    public void AWaterBuildingIsTintedAndFinalizedByRpc()
    {
        var building = Building<BuildingForWater>();
        building.rnd = building.GetComponentInChildren<Renderer>();
        // The water building keeps its colliders in lliders, an array.
        building.lliders = new Collider[] { building.GetComponent<BoxCollider>() };
        building.canBuild = true;
        building.gameObject.SetActive(true);
        Loop.Step();
        Assert.Equal(Color.green, building.rnd.material.color);

        building.GetComponent<PhotonView>().RPC("DisableComponent", PhotonTargets.All);
        Assert.True(building.GetComponent<BuildingId>().enabled && building.lliders[0].enabled);
        Assert.Equal(Color.white, building.rnd.material.color);
    }

    [Fact]
    public void ATerrainBuildingIsTintedAndLightsItsFireWhenFinalized()
    {
        var building = Building<BuildingOnTerraController>();
        building.rnd = building.GetComponentInChildren<Renderer>();
        // The terrain building holds a single collider in llider.
        building.llider = building.GetComponent<BoxCollider>();
        building.itsFire = true;
        building.fire = Program.Make("Fire", building.gameObject);
        // The fire starts inactive; with itsFire set, the finish is expected to switch it on.
        building.fire.SetActive(false);
        building.gameObject.SetActive(true);
        Loop.Step();
        Assert.Equal(Color.red, building.rnd.material.color);

        building.DisableComponent();
        Assert.True(building.GetComponent<BuildingId>().enabled && building.llider.enabled && building.fire.activeSelf);
        Assert.Equal(Color.white, building.rnd.material.color);
    }
}
