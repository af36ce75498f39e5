// The caller's part, as a web service does it: registers a user and authenticates it (Users),
// creates a project and a product with a frame marker holding a video (iReal), and reads the
// product back. Arguments: [connection string] [media base URL].
using System;
using RalsaZa;
using SysUsers;
using TorveNia;

string connectionString = args.Length > 0 ? args[0] : "Server=127.0.0.1,14330;Database=BackEnd;User ID=sa;Password=sa;Encrypt=false";
string mediaBaseUrl = args.Length > 1 ? args[1] : "http://127.0.0.1/media/";
string name = "example" + DateTime.Now.ToString("yyyyMMddHHmmss");

using Users users = new Users(connectionString, DBTipo.MSSQL);
User user = new User();
user.Person.Name = "Example User";
user.Person.Email = name + "@example.com";
user.Person.Enabled = true;
user.Credentials = new Credentials { UserName = name, Password = "secret" };
user.Company = "Example";
long userID = users.InsertUser(user, false);
User authenticated = users.AuthenticateUser(name, users.EncryptMD5("secret"));
Console.WriteLine($"User {authenticated.Person.ID} ({userID}): {authenticated.Person.Name} <{authenticated.Person.Email}>, login {authenticated.Credentials.UserName}");

using iReal ireal = new iReal(connectionString, DBTipo.MSSQL, mediaBaseUrl);
ireal.InsertProject(new Project { Name = name, UserID = userID });
Project project = ireal.GetProjects(userID, name, 1)[0];
// A product carries its four post-processing effects, in the order GetProduct gives them back.
PostProcessingEffect[] effects = Array.ConvertAll(new[] { PostProcessingEffectType.Bloom, PostProcessingEffectType.ColorCorrection, PostProcessingEffectType.TiltShift, PostProcessingEffectType.ChromaticAberration }, type => new PostProcessingEffect { Type = type });
ireal.InsertProduct(new Product { Name = name, ProjectID = project.ID, Title = "Example product", Effects = effects });
Product inserted = ireal.GetProducts(project.ID, name, 1)[0];
Video video = new Video { Name = "Intro", Url = "intro.mp4", Width = 1.5, Height = 1, AutoPlay = true };
ireal.InsertMarker(new FrameMarker { ProductID = inserted.ID, MarkerID = 7, ARObjects = new ARObject[] { video } });

Product product = ireal.GetProduct(inserted.ID);
Console.WriteLine($"Project {project.ID}: {project.Name}");
Console.WriteLine($"Product {product.ID}: {product.Name}, {product.Markers.Length} marker(s)");
foreach (Marker marker in product.Markers)
{
    Console.WriteLine($"  {marker.GetType().Name} {marker.ID}" + (marker is FrameMarker frame ? $", frame marker ID {frame.MarkerID}" : ""));
    foreach (ARObject arObject in marker.ARObjects)
    {
        Console.WriteLine($"    {arObject.GetType().Name} {arObject.ID}: {arObject.Name}" + (arObject is Video v ? $", {v.Url}, {v.Width}x{v.Height}" : ""));
    }
}
