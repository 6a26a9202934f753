#!/usr/bin/env bash
# Builds the add-in and the stand-in host, installs the add-in (its assemblies, the manifest and the
# config with RootFolder pointed at this machine's copy of the data folder) into the user's 2023
# add-in folder, and starts the host on a project file (the example one by default).
set -e
root="$(cd "$(dirname "$0")/../.." && pwd)"
project="$(realpath "${1:-$root/stubs/RevitHost/example.rvt}")"
cd "$root"
dotnet build -nologo -v q ModelAutoPlacement/ModelAutoPlacement.csproj
dotnet build -nologo -v q stubs/RevitHost/RevitHost.csproj
addins="${XDG_CONFIG_HOME:-$HOME/.config}/Autodesk/Revit/Addins/2023"
data="${ROOT_FOLDER:-$HOME/ModelAutoPlacementTool}"
mkdir -p "$addins"
[ -d "$data" ] || cp -r ModelAutoPlacement/ModelAutoPlacementTool "$data"
out=ModelAutoPlacement/bin/Debug/net48
cp "$out"/*.dll "$out"/ModelAutoPlacement.addin "$addins"/
rm -f "$addins"/RevitAPI.dll
sed "s#C:\\\\ModelAutoPlacementTool#$data#" "$out"/ModelAutoPlacementTool.config > "$addins"/ModelAutoPlacementTool.config
export MONO_IOMAP=all
exec mono stubs/RevitHost/bin/Debug/net48/RevitHost.exe "$project"
