namespace ElmeBex.SceneGraph
{
}
